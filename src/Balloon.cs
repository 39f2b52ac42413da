/*
 * Colored balloon enemy that tints its sprite from the shared box color enum on start and destroys
 * itself once it leaves the scene rectangle. When hit, it plays its animation before a timed
 * death. Spawners set the color field right after instantiating, before Start runs, so the tint
 * applies from the start.
 */
using UnityEngine;

public class Balloon : Enemy
{
    public FlyBox.BoxColor color;

	public float yMax = 4;
    tk2dSprite sprite;
    void Start() 
    {
        destroyTime = 0.5f;
        sprite = GetComponent<tk2dSprite>();
        SetCollor(color);
    }

    /// <summary>
    /// Returns all values of the color enum; GreenGift indexes into this array to assign balloon
    /// colors.
    /// </summary>
    public static System.Array getColorsArray() 
    {
        System.Array colors = System.Enum.GetValues(typeof(FlyBox.BoxColor));
        return colors;
    }

    /// <summary>
    /// Maps each color to a sprite tint, mixing orange as (1, 0.5, 0) and light blue as (0, 0.5,
    /// 1); any value without a case, such as none, leaves the tint unchanged.
    /// </summary>
    public void SetCollor(FlyBox.BoxColor color = FlyBox.BoxColor.red)
    {
        switch (color)
        {
            case FlyBox.BoxColor.red:
                sprite.color = Color.red;
                break;
            case FlyBox.BoxColor.orange:
                sprite.color = new Color(1.0f, 0.5f, 0.0f);
                break;
            case FlyBox.BoxColor.yellow:
                sprite.color = Color.yellow;
                break;
            case FlyBox.BoxColor.green:
                sprite.color = Color.green;
                break;
            case FlyBox.BoxColor.lightblue:
                sprite.color = new Color(0.0f, 0.5f, 1.0f);
                break;
            case FlyBox.BoxColor.blue:
                sprite.color = Color.blue;
                break;
            case FlyBox.BoxColor.violet:
                sprite.color = Color.magenta;
                break;

        }
    }

    void FixedUpdate()
    {
        //Destoy ballon if it fall out scene rectangle
        if (!controller.scenaRect.Contains(transform.position))
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Hits after death are ignored; otherwise the sprite animation plays and destroyTime, 0.5 s
    /// from Start, is passed to the base timed death.
    /// </summary>
    public override void Death()
    {
        if (die)
        {
            return;
        }

        Anim.Play();
        Death(destroyTime);
    }
}
