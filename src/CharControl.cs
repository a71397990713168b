/*
 * Moves a player sprite between two lanes on key release while the shared CollisionDetector flags
 * allow it. After one side wins, only the other player keeps moving, told apart by its left key. A
 * collision or a double win disables the assigned spawner.
 */
using UnityEngine;

public class CharControl : MonoBehaviour
{
   public Sprite leftSprite;
   public Sprite rightSprite;
   public SpriteRenderer spriteRenderer;
   public KeyCode left;
   public KeyCode right;
   public Spawner spawner;
   public Spawner1 spawner1;
   void Update()
    {
        if  (!CollisionDetector.collided && !CollisionDetector.yinWin && !CollisionDetector.yangWin)
        {
            MoveChar();
        } else
        {
            if (CollisionDetector.yinWin && !CollisionDetector.yangWin)
            {
                if (left == KeyCode.LeftArrow)
                {
                    MoveChar();
                }
            } else if (CollisionDetector.yangWin && !CollisionDetector.yinWin)
            {
                if (left == KeyCode.A)
                {
                    MoveChar();
                }
            } else
            {
                if (spawner != null)
                {
                    spawner.enabled = false;
                } else if (spawner1 != null)
                {
                    spawner1.enabled = false;
                }
            }
        }
    }

    void MoveChar()
    {
        if (Input.GetKeyUp(left))
        {
            // GetComponentInParent called on the parent returns the parent's own Transform, so
            // with the parent at x = 10, left puts the sprite at 6 and right puts it at 10. If
            // both keys rise in one frame, right wins.
            transform.position = new Vector3(gameObject.transform.parent.gameObject.GetComponentInParent<Transform>().position.x - 4, transform.position.y, 0);
            spriteRenderer.sprite = rightSprite;
        }
        if (Input.GetKeyUp(right))
        {   
            transform.position = new Vector3(gameObject.transform.parent.gameObject.GetComponentInParent<Transform>().position.x, transform.position.y, 0);
            spriteRenderer.sprite = leftSprite;
        }
    }
}
