using UnityEngine;

/// <summary>
/// Implementers get the damage amount plus the hit point and surface normal.
/// </summary>
public interface IDamageable                      //인터페이스 상속목록 만들기 ㅇㅇ (다중상속 가능)
{
    void OnDamage(float damage, Vector3 hitPoint, Vector3 hitNormal);
}
