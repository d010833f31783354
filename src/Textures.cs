/*
 * Draws the level-0 title screen with a career button that starts level 1 and, when saved progress
 * exists, a reset button that deletes it. A loading flag set by the career button shows a loading
 * box, and Update clears it once another level is active. Main places this object's guiTexture by
 * screen size according to the first true flag among isRpm, isLRpm, isRRpm and isDShift.
 */
using System;
using UnityEngine;

[Serializable]
public class Textures : MonoBehaviour
{
    public bool isRpm;

    public bool isLRpm;

    public bool isRRpm;

    public bool isDShift;

    public bool isTitle;

    public Texture2D career;

    public Texture2D title;

    public Texture2D reset;

    public bool loading;

    public Texture2D load;

    public virtual void Update()
    {
        // Clearing loading here hides the loading box once the level change has taken effect.
        if (Application.loadedLevel != 0)
        {
            loading = false;
        }
    }

    public virtual void OnGUI()
    {
        GUI.backgroundColor = new Color(0, 0, 0, 0);

        if (loading)
        {
            // Drawn before the title and buttons, so those appear over it.
            GUI.Box(new Rect(Screen.width * 0.275f, Screen.height * 0.45f, Screen.width * 0.45f, Screen.height * 0.25f), load);
        }

        if (Application.loadedLevel == 0)
        {
            GUI.Box(new Rect(Screen.width * 0.15f, Screen.height * 0.05f, Screen.width * 0.7f, Screen.height * 0.3f), title);

            if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.7f, Screen.width * 0.3f, Screen.height * 0.2f), career))
            {
                loading = true;
                // loading is set before the call so the box is drawn until Update sees the new
                // level.
                Application.LoadLevel(1);
            }

            // The reset button appears only if at least one of these four keys exists; a stored
            // "score" alone does not show it, though reset also deletes it.
            if (PlayerPrefs.HasKey("car") || PlayerPrefs.HasKey("cash") || PlayerPrefs.HasKey("movie") || PlayerPrefs.HasKey("xp"))
            {
                if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.7f, Screen.width * 0.3f, Screen.height * 0.2f), reset))
                {
                    PlayerPrefs.DeleteKey("car");
                    PlayerPrefs.DeleteKey("cash");
                    PlayerPrefs.DeleteKey("movie");
                    PlayerPrefs.DeleteKey("xp");
                    PlayerPrefs.DeleteKey("score");
                    // Save writes the deletions to disk at once rather than waiting for the
                    // application to quit.
                    PlayerPrefs.Save();
                    print("done");
                }
            }
        }
    }

    public virtual void Main()
    {
        // Flags are tested in order and only the first true one applies; for isRpm on a 1000x600
        // screen, width and height are 300, x = 500 − 150 = 350, so it is centred, and y = −30.
        if (isRpm)
        {
            Rect pixelInset = guiTexture.pixelInset;
            pixelInset.width = Screen.width * 0.3f;
            pixelInset.height = Screen.width * 0.3f;
            // Screen.width / 2 is integer division, so an odd width of 1001 gives 500.
            pixelInset.x = Screen.width / 2 - pixelInset.width / 2;
            pixelInset.y = Screen.height * -0.05f;
            guiTexture.pixelInset = pixelInset;
        }

        else if (isLRpm)
        {
            Rect pixelInset = guiTexture.pixelInset;
            pixelInset.width = Screen.width * 0.3f;
            pixelInset.height = Screen.width * 0.3f;
            // This dial ends at the centre line and the right dial starts there, so the two sit
            // edge to edge.
            pixelInset.x = Screen.width / 2 - pixelInset.width;
            // At 1000x600 this gives −60 − 60 = −120.
            pixelInset.y = Screen.height * -0.1f - pixelInset.height * 0.2f;
            guiTexture.pixelInset = pixelInset;
        }

        else if (isRRpm)
        {
            Rect pixelInset = guiTexture.pixelInset;
            pixelInset.width = Screen.width * 0.3f;
            pixelInset.height = Screen.width * 0.3f;
            pixelInset.x = Screen.width / 2;
            pixelInset.y = Screen.height * -0.1f - pixelInset.height * 0.2f;
            guiTexture.pixelInset = pixelInset;
        }

        else if (isDShift)
        {
            Rect pixelInset = guiTexture.pixelInset;
            pixelInset.width = Screen.width * 0.2f;
            // Unlike the dials, this inset is not square: 0.2 by 0.3 of the screen width.
            pixelInset.height = Screen.width * 0.3f;
            pixelInset.x = Screen.width * 0.05f;
            pixelInset.y = Screen.height * -0.15f;
            guiTexture.pixelInset = pixelInset;
        }
    }
}
