/*
 * Gaze-dwell toggle for a UI button: OnEnter and OnExit start and clear a frame counter, and once
 * Update has counted past 100 frames it runs the attached EventTrigger's click entries and flips
 * the image between onSprite and offSprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonScript : MonoBehaviour
{
    public Sprite onSprite, offSprite;
    public RenderAfterPostEffect cameraEffect;
    public bool on = true;

    /// <summary>
    /// Counted in frames, not seconds, so how long the gaze must last before firing depends on the
    /// frame rate.
    /// </summary>
    private int count;
    private bool counting;
    private EventTrigger eventTrigger;
    private Image image;

    // Start is called before the first frame update
    void Start()
    {
        eventTrigger = GetComponent<EventTrigger>();
        image = GetComponent<Image>();
        SetGazedAt(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (counting)
        {
            count++;
        }

        // Trips on the 101st counted frame; counting is then cleared, so one continuous gaze fires
        // once and a new OnEnter is needed to fire again.
        if (count > 100)
        {
            SetGazedAt(false);
            eventTrigger.OnPointerClick(null);
            count = 0;
            counting = false;
            on = !on;
            if (on)
            {
                image.sprite = onSprite;
            }
            else
            {
                image.sprite = offSprite;
            }
        }
    }

    public void SetGazedAt(bool gazedAt)
    {
        
    }

    public void OnEnter()
    {
        count = 0;
        counting = true;
    }

    public void OnExit()
    {
        count = 0;
        counting = false;
    }
}
