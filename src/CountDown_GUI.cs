/*
 * Draws a four-step countdown overlay: for each one-second window after level load, shifted by
 * animationInReplay seconds, one of four textures is drawn. Each window has its own counter, and
 * the texture's rectangle grows with every OnGUI call.
 */
using System;
using UnityEngine;


[Serializable]
public class CountDown_GUI : MonoBehaviour
{
    public int oneI;
    public int secondI;
    public int thirdI;
    public int goI;

    public Texture signalTexture1;
    public Texture signalTexture2;
    public Texture signalTexture3;
    public Texture signalTexture4;

    /// <summary>
    /// Delay in seconds added to every window bound, so the countdown runs from 1+animationInReplay
    /// to 5+animationInReplay.
    /// </summary>
    public int animationInReplay;
    
    public void OnGUI() 
    {
        // The bounds are strict, so nothing is drawn at an exact whole-second bound. Each draw
        // reads and increments the counter four times, with integer division in the offsets. With
        // oneI 0 the rect is (0.45W, 0.4H, 0.1W+2, 0.1H+3) and oneI ends at 4. Unity can call
        // OnGUI several times per frame, so the growth rate follows GUI events, not time.
        if(Time.timeSinceLevelLoad>1+animationInReplay && Time.timeSinceLevelLoad<2+animationInReplay)
        {  GUI.DrawTexture(new Rect(Screen.width*0.45f-oneI++/2,Screen.height*0.4f-oneI++/2,Screen.width*0.1f+oneI++,Screen.height*0.1f+oneI++),signalTexture1);}
        
        else if(Time.timeSinceLevelLoad>2+animationInReplay && Time.timeSinceLevelLoad<3+animationInReplay)
        { GUI.DrawTexture(new Rect(Screen.width*0.45f-secondI++/2,Screen.height*0.4f-secondI++/2,Screen.width*0.1f+secondI++,Screen.height*0.1f+secondI++),signalTexture2); }
        
        else if(Time.timeSinceLevelLoad>3+animationInReplay && Time.timeSinceLevelLoad<4+animationInReplay)
        { GUI.DrawTexture(new Rect(Screen.width*0.45f-thirdI++/2,Screen.height*0.4f-thirdI++/2,Screen.width*0.1f+thirdI++,Screen.height*0.1f+thirdI++),signalTexture3); }
        
        else if(Time.timeSinceLevelLoad>4+animationInReplay && Time.timeSinceLevelLoad<5+animationInReplay)
        {  GUI.DrawTexture(new Rect(Screen.width*0.45f-goI++/2,Screen.height*0.4f-goI++/2,Screen.width*0.1f+goI++,Screen.height*0.1f+goI++),signalTexture4); }
        
    }
}
