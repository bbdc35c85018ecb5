/*
 * Card data asset for one character; CreateAssetMenu lets new cards be made in the editor, and
 * GachaManager sums weight across its deck for weighted draws.
 */
using UnityEngine;

public enum CardGrade {S,A,B,C}
public enum CardState { EMPTY, ONE, TWO, THREE, FOUR }

[CreateAssetMenu(fileName = "New Character", menuName = "Character")]
public class ObjData : ScriptableObject
{
    /// <summary>
    /// EMPTY when not in the party, ONE to FOUR for the party position that PartyManager shows it
    /// in.
    /// </summary>
    public CardState cha_state;
    public CardGrade cha_grade;
    public Sprite cha_profil;
    public string cha_name;
    public int cha_level;
    public int cha_health;
    public int weight;

    public ObjData(ObjData card)
    {
        this.cha_state = card.cha_state;
        this.cha_grade = card.cha_grade;
        this.cha_profil = card.cha_profil;
        this.cha_name = card.cha_name;
        this.cha_level = card.cha_level;
        this.cha_health = card.cha_health;
        this.weight = card.weight;
    }
}
