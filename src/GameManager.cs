/// <summary>
/// The game's state across scene loads.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public enum GameState { LOBBY, STORE, GACHA, PARTY, CARD }

    public GameState state;
    public int gachaNumber;          // draws for one visit to Gacha
    public CardState partyIndex;     // the party slot that a listed card goes to
}
