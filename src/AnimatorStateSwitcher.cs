/*
 * Fires the Animator trigger named by stateTrigger over and over, waiting a random time between
 * during.x and during.y before each firing.
 */
using UnityEngine;

public class AnimatorStateSwitcher : MonoBehaviour
{
    public Animator animator;
    public Vector2 during;
    public string stateTrigger;

    private float currentDuring;
    private float timer;

    void Start()
    {
        currentDuring = Random.Range(during.x, during.y);
    }

    void Update()
    {
        if (timer >= currentDuring)
        {
            animator.SetTrigger(stateTrigger);
            currentDuring = Random.Range(during.x, during.y);
            timer = 0;
        }

        // The timer grows only after the check, so a drawn wait of 0 fires the trigger on the very
        // first Update.
        timer += Time.deltaTime;
    }
}
