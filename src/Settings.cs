/*
 * Game input and pause controller. Awake registers the instance and caps the frame rate at 60. A
 * global touch filter ignores touches over UI, taps make the monster punch, and sideways swipes
 * swap it left or right. Update applies changes of m_Paused to the time scale and the audio
 * volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Settings : MonoBehaviour
{
	internal static Settings s_Instance;

	internal bool m_Paused;

	private bool m_LastPaused;

    void Awake ()
    {
    	s_Instance = this;
        Application.targetFrameRate = 60;
    }
    
    void OnEnable ()
    {
    	FingerGestures.GlobalTouchFilter += GlobalTouchFilter;
    }
    
    void OnDisable ()
    {
    	FingerGestures.GlobalTouchFilter -= GlobalTouchFilter;
    }
    
    private bool GlobalTouchFilter(int fingerIndex, Vector2 position)
	{
		// Returns false for a finger over a UI element, so those touches are not turned into
		// gestures.
		return !(EventSystem.current && EventSystem.current.IsPointerOverGameObject(fingerIndex));
	}
    
    private void OnTap(TapGesture gesture)
    {
        Singleton<Monster>.instance.Punch();
    }
    
    private void OnSwipe(SwipeGesture gesture)
    {
        ProcessMove(gesture.Direction);
    }
    
    private void ProcessMove (FingerGestures.SwipeDirection direction)
    {
        if (m_Paused)
        {
            return;
        }
        
    	// Diagonal swipes count toward their side, and straight up or down swipes do nothing.
    	if (direction == FingerGestures.SwipeDirection.Left || direction == FingerGestures.SwipeDirection.LowerLeftDiagonal
        	|| direction == FingerGestures.SwipeDirection.UpperLeftDiagonal)
        {
        	Singleton<Monster>.instance.Swap(Side.Left);
        }
        else if (direction == FingerGestures.SwipeDirection.Right || direction == FingerGestures.SwipeDirection.LowerRightDiagonal
        	|| direction == FingerGestures.SwipeDirection.UpperRightDiagonal)
        {
        	Singleton<Monster>.instance.Swap(Side.Right);
        }
    }
    
    private void Update ()
    {
    	// Applied only when the flag changes, so the time scale and volume are not overwritten
    	// every frame.
    	if (m_LastPaused != m_Paused)
		{
			Time.timeScale = (!this.m_Paused) ? 1f : 0f;
			AudioListener.volume = ((!this.m_Paused) ? 1f : 0f);

			this.m_LastPaused = this.m_Paused;
		}

		if (this.m_Paused)
		{
			return;
		}
    }
}
