/*
 * Shows an exit confirmation overlay that can carry a downloaded advertisement. Start fetches a
 * text response from website and splits it into an image address, an ad target and a display flag,
 * then downloads the image. OnGUI reads those fields each frame and chooses between a plain Yes/No
 * pair and a panel with a clickable ad image. The object survives scene loads, so the fetched data
 * and showWindow persist between scenes. Escape in Update and the close button in OnGUI both open
 * the dialog, and only No closes it.
 */
using System;
using UnityEngine;

[Serializable]
public class Exit : MonoBehaviour
{
    public Texture2D close;

    public Texture2D yes;

    public Texture2D no;

    /// <summary>
    /// True while the quit confirmation is shown; set by Escape or the close button, cleared by No.
    /// </summary>
    public bool showWindow;

    public string website;

    public string myText;

    public int start;

    public int end;

    public string imageLink;

    public string adLink;

    /// <summary>
    /// Third field of the response; "0" or empty selects the dialog without the ad panel.
    /// </summary>
    public string showLink;

    public Texture2D imagine;

    public Texture2D backg;

    public virtual void Awake()
    {
        // Passing this component keeps its GameObject alive across Application.LoadLevel calls.
        DontDestroyOnLoad(this);
    }

    public virtual System.Collections.IEnumerator Start()
    {
        // Expects a response of the form image|ad|flag with at least two '|' separators; for
        // "a|b|c" the steps below yield imageLink "a", adLink "b" and showLink "c".
        WWW guiwww = new WWW(website);
        yield return guiwww;
        myText = guiwww.text;
        start = 0;
        end = myText.IndexOf("|");
        // With start 0, the length argument end equals the index of the first '|', so the
        // substring stops just before it.
        imageLink = myText.Substring(start, end);
        myText = myText.Substring(end + 1);
        // The image is requested before adLink and showLink are parsed, so during this wait
        // showLink still holds its earlier value and OnGUI draws accordingly.
        WWW guiwwwimag = new WWW(imageLink);
        yield return guiwwwimag;
        start = 0;
        end = myText.IndexOf("|");
        adLink = myText.Substring(start, end);
        myText = myText.Substring(end + 1);
        showLink = myText;
        // imagine stays unset until the download finishes, so until then the ad button shows no
        // image.
        imagine = guiwwwimag.texture;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            showWindow = true;
        }
    }

    public virtual void OnGUI()
    {
        // A fully transparent background leaves only the textures visible; depth -1 draws this GUI
        // in front of OnGUI layers with greater depth.
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.depth = -1;

        if (showLink == "0" || string.IsNullOrEmpty(showLink))
        {
            if (!showWindow)
            {
                // On a 1000-pixel-wide screen this button spans x 880 to 1030 along the top edge.
                if (GUI.Button(new Rect(Screen.width * 0.88f, Screen.height * 0, Screen.width * 0.15f, Screen.height * 0.1f), close))
                {
                    showWindow = true;
                }
            }

            else if (showWindow)
            {
                // Yes and No sit side by side at 35% and 50% of the width; because of else-if, No
                // is evaluated only in frames where Yes was not clicked.
                if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0, Screen.width * 0.15f, Screen.height * 0.1f), yes))
                {
                    Application.Quit();
                }

                else if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0, Screen.width * 0.15f, Screen.height * 0.1f), no))
                {
                    showWindow = false;
                }
            }
        }

        else
        {
            if (!showWindow)
            {
                if (GUI.Button(new Rect(Screen.width * 0.88f, Screen.height * 0, Screen.width * 0.15f, Screen.height * 0.1f), close))
                {
                    showWindow = true;
                }
            }

            else if (showWindow)
            {
                // These settings are written onto the styles of the active GUI.skin, so they
                // remain for every later GUI call that uses that skin, including other scripts.
                GUI.skin.button.stretchWidth = true;
                GUI.skin.button.stretchHeight = true;
                GUI.skin.box.stretchWidth = true;
                GUI.skin.box.stretchHeight = true;
                // contentOffset is a Vector2 struct, so it is copied out, changed and assigned
                // back; changing the copy alone would leave the style untouched.
                Vector2 boxOffset = GUI.skin.box.contentOffset;
                boxOffset.x = 0;
                GUI.skin.box.contentOffset = boxOffset;
                boxOffset = GUI.skin.box.contentOffset;
                boxOffset.y = 0;
                GUI.skin.box.contentOffset = boxOffset;
                GUI.skin.box.padding.top = 0;
                GUI.skin.box.padding.bottom = 0;
                GUI.skin.box.padding.left = 0;
                GUI.skin.box.padding.right = 0;
                GUI.skin.button.padding.top = 0;
                GUI.skin.button.padding.bottom = 0;
                GUI.skin.button.padding.left = 0;
                GUI.skin.button.padding.right = 0;
                Vector2 buttonOffset = GUI.skin.button.contentOffset;
                buttonOffset.x = 0;
                GUI.skin.button.contentOffset = buttonOffset;
                buttonOffset = GUI.skin.button.contentOffset;
                buttonOffset.y = 0;
                GUI.skin.button.contentOffset = buttonOffset;
                GUI.skin.button.alignment = TextAnchor.UpperCenter;
                GUI.skin.box.alignment = TextAnchor.UpperCenter;
                // The backdrop is drawn before the buttons so they appear over it.
                GUI.Box(new Rect(Screen.width * 0.2f, Screen.height * 0, Screen.width * 0.6f, Screen.height * 0.9f), backg);

                if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0, Screen.width * 0.15f, Screen.height * 0.1f), yes))
                {
                    Application.Quit();
                }

                else if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0, Screen.width * 0.15f, Screen.height * 0.1f), no))
                {
                    showWindow = false;
                }

                // Left edge 0.5w − 0.27w = 0.23w with width 0.54w centres the ad; at 1000 px wide
                // it spans 230 to 770.
                if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.width * 0.27f, Screen.height * 0.155f, Screen.width * 0.54f, Screen.height * 0.7f), imagine))
                {
                    // Only absolute http or https addresses are opened; any other adLink,
                    // including null, makes the click do nothing.
                    if (IsWebLink(adLink))
                    {
                        Application.OpenURL(adLink);
                    }
                }
            }
        }
    }

    private static bool IsWebLink(string link)
    {
        Uri uri;
        return Uri.TryCreate(link, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

    public virtual void Main()
    {
        // Address that Start downloads the response from.
        website = "http://ads.gamestudio.example/ads.php?platform=unity&market_id=com.gamestudio.threedcardragrace";
    }
}
