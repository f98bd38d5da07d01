/*
 * Groups the settings of one enemy entry: prefab id, type, move and bullet patterns, location,
 * health, attack, a default bullet name, a count, two timing values and a position offset. The
 * empty constructor leaves every value at its default, so callers fill it through the setters.
 */
using UnityEngine;

public class EnemyDefinition
{
    public EnemyDefinition() {
    }

    public int PrefabId {
        get;
        set;
    }

    public Constant.EnemyType type {
        get;
        set;
    }

    public Constant.EnemyMovePattern moveType {
        get;
        set;
    }

    public Constant.Bullet_Pattern bulletPattern {
        get;
        set;
    }

    public Constant.EnemyLocation location {
        get;
        set;
    }

    public int health {
        get;
        set;
    }

    public int attack {
        get;
        set;
    }

    public string defaultBullet {
        get;
        set;
    }

    public int count {
        get;
        set;
    }

    public float delayBetweenEachSpawn {
        get;
        set;
    }

    public float waitAfterSpawn {
        get;
        set;
    }

    public float positionOffset {
        get;
        set;
    }

    
}
