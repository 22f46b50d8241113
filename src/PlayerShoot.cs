using UnityEngine;

/// <summary>
/// On the player: the ammo that the levels set and hand out.
/// </summary>
public class PlayerShoot : MonoBehaviour
{
    public int grenadeAmmo;
    public int sniperTotAmmo;
    public int ak47TotAmmo;
    public int shotgunTotAmmo;
}
