/*
 * Rotates the cannon about Z toward the pointer while the left button is held, as long as control
 * is not stopped and the game is playing. SetFinalScale aims at a given point and stretches the X
 * scale to half its distance from the start position. PlayShootParticles fires the Shake trigger,
 * then 0.1 seconds later restarts the child GAF clip and tints it red.
 */
using UnityEngine;
using GAF.Core;

public class CannonScript : MonoBehaviour
{

    private Vector3 StartPos;
    public Vector3 position;
    ParticleSystem CannonParticles;
    GAFMovieClip clip;
    Animator Anim;

    // Use this for initialization
    void Start()
    {
        StartPos = transform.position;
        Input.multiTouchEnabled = false;
        clip = GetComponentInChildren<GAFMovieClip>();
        Anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            MousePoint(Input.mousePosition,true);
        }
    }

    void MousePoint(Vector3 pos,bool mou)
    {
        if (!mainscript.StopControl && GameEvent.Instance.GameStatus == GameState.Playing)
        {
            // Subtracting Vector3.back * 10 adds 10 to z; worldPos only gates the rotation, while
            // pos drives the angle.
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - Vector3.back * 10;

            Vector2 objectPos;

            if (mou)
            {
                // With mou true, pos is in screen pixels, so the cannon position is projected to
                // screen space before the two are compared.
                objectPos = Camera.main.WorldToScreenPoint(transform.localPosition);
            }
            else
            {
                objectPos = transform.localPosition;

            }
            Vector2 direction = new Vector2(pos.x - objectPos.x, pos.y - objectPos.y);
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

            // When the pointer's world Y is at or below lowerLineAngle, the previous rotation is
            // kept.
            if (worldPos.y > mainscript.Instance.lowerLineAngle)
            {
                transform.rotation = Quaternion.Euler(0, 0, angle);
            }
        }
    }

    void GetDistance()
    {
        position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        position = Camera.main.ScreenToWorldPoint(position);

        float _Distance = Vector2.Distance(StartPos, position) / 2;
        transform.localScale = new Vector3(_Distance, 1, 0);
    }
    public void SetFinalScale(Vector3 pos)
    {
        MousePoint(pos,false);
        // Example: start (0,0) and pos (4,3) give distance 5, so the X scale becomes 2.5.
        float _Distance = Vector2.Distance(StartPos, pos) / 2;
        transform.localScale = new Vector3(_Distance, 1, 0);
    }

    public void PlayShootParticles()
    {
        ShakeCannon();
        Invoke("ShootEffect", 0.1f);
    }

    void ShootEffect()
    {
        Debug.Log(clip.settings.animationColorMultiplier);
        clip.gotoAndPlay(0);
        clip.settings.animationColorMultiplier = Color.red;
    }
    void ShakeCannon()
    {
        Anim.SetTrigger("Shake");

    }

}
