/*
 * Draws an on-screen gear indicator with shift-down and shift-up buttons and moves its object to
 * camera1's position every frame. gear is the only state the buttons change, and it stays between
 * 1 and 6 when it starts within that range.
 */
using System;
using UnityEngine;

[Serializable]
public class Gears : MonoBehaviour
{
    public Texture2D shiftUp;

    public Texture2D shiftDown;

    public Texture2D red;

    public Texture2D yellow;

    public Texture2D green;

    public int gear;

    public float timp;

    public AudioClip sound1;

    public AudioClip sound2;

    public AudioClip gearshift;

    public bool da1;

    public bool da2;

    public bool da3;

    public Font fontul;

    public GameObject camera1;

    public Gears()
    {
        da1 = true;
        da2 = true;
        da3 = true;
    }

    public virtual void Update()
    {
        // camera1 must be assigned, since Update reads its transform every frame.
        gameObject.transform.position = camera1.transform.position;
    }

    public virtual void OnGUI()
    {
        GUI.depth = -1;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.skin.box.font = fontul;
        // The height also uses Screen.width, so the box is square.
        GUI.Box(new Rect(Screen.width * 0.48f, Screen.height * 0.84f, Screen.width * 0.05f, Screen.width * 0.05f), string.Empty + gear);

        // The down button lowers gear only from 2 or more, so it never goes below 1.
        if (GUI.Button(new Rect(Screen.width * 0.17f, Screen.height * 0.45f, Screen.width * 0.2f, Screen.width * 0.5f), shiftDown))
        {
            if (gear >= 2)
            {
                gear--;
            }
        }

        else if (GUI.Button(new Rect(Screen.width * 0.635f, Screen.height * 0.45f, Screen.width * 0.2f, Screen.width * 0.5f), shiftUp) && gear <= 5)
        {
            // The up button is still drawn at gear 6 because GUI.Button runs before the gear <= 5
            // test, but a click then does nothing; from 5 the last step reaches 6, and only
            // upshifts vibrate.
            gear++;
            Handheld.Vibrate();
        }
    }

    public virtual void Main()
    {
        // Sets the starting gear.
        gear = 1;
    }
}
