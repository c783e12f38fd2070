using UnityEngine;

/// <summary>
/// The health of a zombie or an enemy; once it is 0 or less the body dies and counts, once.
/// </summary>
public class DamageManager : MonoBehaviour
{
    public int hp = 100;
    bool dead;

    void Update()
    {
        if (hp > 0 || dead)
        {
            return;
        }
        dead = true;
        GuiManager.instance.monstersKilled++;
        GuiManager.instance.SaveScore();
        LevelManager.instance.currentLevelKills--;
        if (OilDrum.instance)
        {
            OilDrum.instance.EnemyKilledFirst();
        }
        Destroy(gameObject);
    }
}
