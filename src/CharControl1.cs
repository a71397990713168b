/*
 * Gives the same two-lane movement, but gated by the per-player CollisionDetector1 flags. With one
 * spawner field set, a Yin character stops once yincollided is true and a Yang character once
 * yangcollided is true; after that it disables its own spawner.
 */
using UnityEngine;

public class CharControl1 : MonoBehaviour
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
        if  (!CollisionDetector1.yincollided && spawner != null)
        {
            if (Input.GetKeyUp(left))
            {
                transform.position = new Vector3(gameObject.transform.parent.gameObject.GetComponentInParent<Transform>().position.x - 4, transform.position.y, 0);
                spriteRenderer.sprite = rightSprite;
            }
            if (Input.GetKeyUp(right))
            {   
                transform.position = new Vector3(gameObject.transform.parent.gameObject.GetComponentInParent<Transform>().position.x, transform.position.y, 0);
                spriteRenderer.sprite = leftSprite;
            }
        } else if (!CollisionDetector1.yangcollided && spawner1 != null)
        {
            if (Input.GetKeyUp(left))
            {
                transform.position = new Vector3(gameObject.transform.parent.gameObject.GetComponentInParent<Transform>().position.x - 4, transform.position.y, 0);
                spriteRenderer.sprite = rightSprite;
            }
            if (Input.GetKeyUp(right))
            {   
                transform.position = new Vector3(gameObject.transform.parent.gameObject.GetComponentInParent<Transform>().position.x, transform.position.y, 0);
                spriteRenderer.sprite = leftSprite;
            }
        } else
        {
            // Reached once the player matching the assigned spawner has collided. A disabled
            // spawner gets no Update, so its step counter stays frozen for the final score.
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
