/*
 * Persistent HUD and race-flow controller that survives scene loads and branches on
 * Application.loadedLevel throughout. Update seeds or reloads cash, xp, car and score from
 * PlayerPrefs while scene 1 is loaded, and stretches the "carbon" GUI texture in scene 2. In scene
 * 3 it copies the race result and enemy from the finish and starter objects. OnGUI draws the stat
 * bar, the three scene-2 track buttons whose choice lands in arata, the loading and no-car
 * overlays, and in scene 4 pays out a reward once per race. A race button sets loading, which
 * makes OnGUI grow gonext until Update loads scene 3 at 9.5.
 */
using UnityEngine;

public class activity : MonoBehaviour {
	
	public Font font1;
	public Texture2D dk;
	public Texture2D choose;
	public Texture2D ks;
	public Texture2D dm;
	public GameObject carbon;
	public string textdk;
	public string textks;
	public string textdm;
	public string arata;
	public Texture2D race;
	public Texture2D nocar;
	public bool nocardis;
	public float time;
	public Texture2D showroom;
	public string stat;
	public GameObject enemy;
	public Texture2D done;
	/// <summary>
	/// Gates the scene-4 payout so it is applied once per result; OnGUI clears it after paying and
	/// sets it again on every call while scene 2 is loaded.
	/// </summary>
	public bool plus=true;
	public int cashac;
	public int xpac;
	public string carac;
	public int score;
	public bool loading;
	public Texture2D load;
	public Texture2D lost;
	public Texture2D win;
	public Texture2D loceas;
	public Texture2D locmed;
	public Texture2D lochar;
	public Texture2D bifat;
	public AudioClip enginesound;
	/// <summary>
	/// Added to in OnGUI on each call while loading is true, and Unity makes more than one OnGUI
	/// call per frame; Update compares it against 9.5.
	/// </summary>
	public float gonext;
		public void Awake (){
			// Keeps this object alive across Application.LoadLevel calls, so the stats and the
			// arata chosen in scene 2 are still there for the scene-4 payout.
			DontDestroyOnLoad(this.gameObject);
		}
	// Update is called once per frame
	public void Update () {
		this.gameObject.transform.position = Camera.main.transform.position;
		// Once the loading overlay has counted past 9.5, scene 3 is loaded and gonext is reset so
		// the load is requested only once.
		if(gonext>=9.5f){
		Application.LoadLevel(3);
			gonext=0;
		}
		// loading holds only while scene 2 is active, so after scene 3 loads the loading overlay
		// disappears and gonext stops growing.
		if(Application.loadedLevel!=2){
			loading=false;
		}
		print(""+PlayerPrefs.GetString("car"));
		//CASH XP SCORE CAR
		if(Application.loadedLevel==1){
			// On first run each missing key gets a default (10000 cash, 0 xp, "N/A" car, 10000
			// score) and is saved; otherwise the stored value is read. This runs every frame in
			// scene 1, so PlayerPrefs changes made there show up at once.
			if(!PlayerPrefs.HasKey("cash")){
				print("iara nu are cash");
				cashac=10000;
				PlayerPrefs.SetInt("cash",cashac);
				PlayerPrefs.Save();
			}else if(PlayerPrefs.HasKey("cash")){
				cashac=PlayerPrefs.GetInt("cash");
			}
			if(!PlayerPrefs.HasKey("xp")){
				print("iara nu are xp");
				xpac=0;
				PlayerPrefs.SetInt("xp",xpac);
				PlayerPrefs.Save();
			}else if(PlayerPrefs.HasKey("xp")){
				xpac=PlayerPrefs.GetInt("xp");
			}
			// A carac of "N/A" is what makes the scene-2 race button raise the no-car overlay
			// instead of starting the race.
			if(!PlayerPrefs.HasKey("car")){
				print("iara nu are masina");
				carac="N/A";
				PlayerPrefs.SetString("car",carac);
				PlayerPrefs.Save();
			}else if(PlayerPrefs.HasKey("car")){
				carac=PlayerPrefs.GetString("car");
			}
			if(!PlayerPrefs.HasKey("score")){
				print("iara nu are score");
				score=10000;
				PlayerPrefs.SetInt("score",score);
				PlayerPrefs.Save();
			}else if(PlayerPrefs.HasKey("score")){
				score=PlayerPrefs.GetInt("score");
			}
		}
		if(Application.loadedLevel==2){
			// Fits the carbon GUITexture to the screen each frame. At 1280x720 the inset is 1290
			// wide at x=-5, 423.5 high (720/1.7) at y=-228.6 (720/3.15). Each Rect is reread
			// before one field changes, so earlier edits are kept.
			carbon=GameObject.Find("carbon");
			int winsc=Screen.width+10;
			Rect cweidth=carbon.guiTexture.pixelInset;
			cweidth.width=winsc;
			carbon.guiTexture.pixelInset=cweidth;
			float cxx=-5;
			Rect cx=carbon.guiTexture.pixelInset;
			cx.x=cxx;
			carbon.guiTexture.pixelInset=cx;
			float chh=Screen.height/1.7f;
			Rect cheight=carbon.guiTexture.pixelInset;
			cheight.height=chh;
			carbon.guiTexture.pixelInset=cheight;
			float cyy=-(Screen.height/3.15f);
			Rect cy=carbon.guiTexture.pixelInset;
			cy.y=cyy;
			carbon.guiTexture.pixelInset=cy;
			}
		// nocardis keeps the no-car box up for a little over 2 seconds: time grows while it is
		// set, and both are cleared once time passes 2.
		if(nocardis){
			time+=Time.deltaTime;
		}
		if(time>2){
			nocardis=false;
			time=0;
		}
		//winner
		if(Application.loadedLevel==3){
		// stat and enemy are refreshed every frame in scene 3 and left untouched in other scenes
		// except scene 1, which clears them. So scene 4 reads the last values seen in scene 3.
		stat=GameObject.Find("finish").GetComponent<finish>().stat;
		}else if(Application.loadedLevel==1){
			stat=null;
		}
		//carname
		if(Application.loadedLevel==3){
			enemy=GameObject.Find("starter").GetComponent<EnemyBehaviour>().enemycar;
		}else if(Application.loadedLevel==1){
			enemy=null;
		}
	}
	public void OnGUI (){
		// Both values truncate to 0 when cast to int for GUI.depth; only the later -3 actually
		// changes the draw order.
		float dept=-0.9f;
		float depth=-0.6f;
		GUI.backgroundColor=new Color(0,0,0,0);
		GUI.skin.box.fontSize=(int)(Screen.width*0.028f);
		GUI.skin.box.fontStyle=FontStyle.Normal;
		GUI.skin.box.font=font1;
		GUI.skin.box.alignment=TextAnchor.UpperLeft;
		GUI.color=Color.black;
		// The stat bar is drawn in every scene except 0 and 5, with positions and sizes as screen
		// fractions so it scales with resolution.
		if(Application.loadedLevel!=5&&Application.loadedLevel!=0){
		GUI.Box(new Rect(Screen.width*0.03f,-Screen.height*0.01f,Screen.width*0.33f,Screen.height*0.1f),"cash: "+cashac);
			GUI.Box(new Rect(Screen.width*0.31f,-Screen.height*0.01f,Screen.width*0.33f,Screen.height*0.1f),"xp: "+xpac);
			GUI.Box(new Rect(Screen.width*0.5f,-Screen.height*0.01f,Screen.width*0.33f,Screen.height*0.1f),"car: "+carac);
			GUI.Box(new Rect(Screen.width*0.75f,-Screen.height*0.01f,Screen.width*0.33f,Screen.height*0.1f),"score: "+score);
		}
		GUI.skin.box.fontSize=	Screen.width/18;
		if(Application.loadedLevel==2){
			GUI.depth=(int)depth;
			GUI.color=Color.white;
			GUI.Box(new Rect(Screen.width*0.3f,Screen.height*0.08f,Screen.width*0.4f,Screen.height*0.2f),choose);
			GUI.Box(new Rect(Screen.width*0.25f,Screen.height*0.3f,Screen.width*0.15f,Screen.height*0.1f),loceas);
			GUI.Box(new Rect(Screen.width*0.36f,Screen.height*0.25f,Screen.width*0.15f,Screen.height*0.1f),locmed);
			GUI.Box(new Rect(Screen.width*0.67f,Screen.height*0.28f,Screen.width*0.15f,Screen.height*0.1f),lochar);
			// The three track buttons are chained with else-if, so a click sets arata to at most
			// one of "dk", "ks" or "dm". That choice persists with this object into scene 4, where
			// it selects the reward.
			if(GUI.Button(new Rect(Screen.width*0.38f,Screen.height*0.33f,Screen.width*0.3f,Screen.height*0.38f),dk)){
				arata="dk";
			}
			else if(GUI.Button(new Rect(Screen.width*0.05f,Screen.height*0.38f,Screen.width*0.3f,Screen.height*0.38f),ks)){
				arata="ks";
			}
			else if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.38f,Screen.width*0.3f,Screen.height*0.38f),dm)){
				arata="dm";
			}
			if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.725f,Screen.width*0.25f,Screen.height*0.2f),showroom)){
				Application.LoadLevel(1);
			}
			}	
		GUI.skin.box.fontSize=	Screen.width/30;
		GUI.skin.box.alignment=TextAnchor.UpperLeft;
		// Each arata branch shows its track text and draws bifat beside the chosen button. Only
		// the text and bifat's position differ between branches. The race button starts loading
		// only when a car is stored; with "N/A" it sets nocardis instead.
		if(arata=="dk"&&Application.loadedLevel==2){
			GUI.color=Color.black;
			GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.8f,Screen.width,Screen.height*0.5f),""+textdk);
			GUI.color=Color.white;
			GUI.Box(new Rect(Screen.width*0.52f,Screen.height*0.24f,Screen.width*0.1f,Screen.height*0.1f),bifat);
			if(GUI.Button(new Rect(Screen.width*0.71f,Screen.height*0.725f,Screen.width*0.25f,Screen.height*0.2f),race)){
				if(carac!="N/A"){
					loading=true;
					audio.PlayOneShot(enginesound);
					Handheld.Vibrate();
					Handheld.Vibrate();
				}else if(carac=="N/A"){
					nocardis=true;
				}
			}
		}
		else if(arata=="ks"&&Application.loadedLevel==2){
			GUI.color=Color.black;
			GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.8f,Screen.width,Screen.height*0.5f),""+textks);
			GUI.color=Color.white;
			GUI.Box(new Rect(Screen.width*0.18f,Screen.height*0.28f,Screen.width*0.1f,Screen.height*0.1f),bifat);
			if(GUI.Button(new Rect(Screen.width*0.71f,Screen.height*0.725f,Screen.width*0.25f,Screen.height*0.2f),race)){
				if(carac!="N/A"){
					loading=true;
					audio.PlayOneShot(enginesound);
					Handheld.Vibrate();
					Handheld.Vibrate();
				}else if(carac=="N/A"){
					nocardis=true;
				}
			}
		}
		else if(arata=="dm"&&Application.loadedLevel==2){
			GUI.color=Color.black;
			GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.8f,Screen.width,Screen.height*0.5f),""+textdm);
			GUI.color=Color.white;
			GUI.Box(new Rect(Screen.width*0.82f,Screen.height*0.29f,Screen.width*0.1f,Screen.height*0.1f),bifat);
			if(GUI.Button(new Rect(Screen.width*0.71f,Screen.height*0.725f,Screen.width*0.25f,Screen.height*0.2f),race)){
				if(carac!="N/A"){
					loading=true;
					audio.PlayOneShot(enginesound);
					Handheld.Vibrate();
					Handheld.Vibrate();
				}else if(carac=="N/A"){
					nocardis=true;
				}
			}
			}
		GUI.skin.box.alignment=TextAnchor.MiddleCenter;
		// Win rewards for xp and for cash plus score: ks 5 and 1500, dk 10 and 2000, dm 15 and
		// 5000. Loss rewards: ks 2 and 25, dk 3 and 50, dm 4 and 75. plus limits this to one
		// payout although OnGUI repeats. With arata "none" nothing is paid and plus stays true.
		if(Application.loadedLevel==4){
			if(stat=="winner"){
				if(arata=="ks"){
					if(plus){
						xpac+=5;
						PlayerPrefs.SetInt("xp",xpac);
						PlayerPrefs.Save();
						cashac+=1500;
						PlayerPrefs.SetInt("cash",cashac);
						PlayerPrefs.Save();
						score+=1500;
						PlayerPrefs.SetInt("score",score);
						PlayerPrefs.Save();
						plus=false;
					}
				}
				else if(arata=="dk"){
					if(plus){
						xpac+=10;
						PlayerPrefs.SetInt("xp",xpac);
						PlayerPrefs.Save();
						cashac+=2000;
						PlayerPrefs.SetInt("cash",cashac);
						PlayerPrefs.Save();
						score+=2000;
						PlayerPrefs.SetInt("score",score);
						PlayerPrefs.Save();
						plus=false;
					}
				}
				else if(arata=="dm"){
					if(plus){
						xpac+=15;
						PlayerPrefs.SetInt("xp",xpac);
						PlayerPrefs.Save();
						cashac+=5000;
						PlayerPrefs.SetInt("cash",cashac);
						PlayerPrefs.Save();
						score+=5000;
						PlayerPrefs.SetInt("score",score);
						PlayerPrefs.Save();
						plus=false;
					}
				}
				GUI.skin.box.fontSize=	Screen.width/19;
				GUI.color=new Color32(0,120,255,255);
				// Requires an object named rezultat in scene 4; its renderer's main texture is
				// swapped to the win or lost image.
				GameObject.Find("rezultat").gameObject.renderer.material.mainTexture=win;
				}else if(stat=="loser"){
					if(arata=="ks"){
					if(plus){
						xpac+=2;
						PlayerPrefs.SetInt("xp",xpac);
						PlayerPrefs.Save();
						cashac+=25;
						PlayerPrefs.SetInt("cash",cashac);
						PlayerPrefs.Save();
						score+=25;
						PlayerPrefs.SetInt("score",score);
						PlayerPrefs.Save();
						plus=false;
					}
				}
				else if(arata=="dk"){
					if(plus){
						xpac+=3;
						PlayerPrefs.SetInt("xp",xpac);
						PlayerPrefs.Save();
						cashac+=50;
						PlayerPrefs.SetInt("cash",cashac);
						PlayerPrefs.Save();
						score+=50;
						PlayerPrefs.SetInt("score",score);
						PlayerPrefs.Save();
						plus=false;
					}
				}
				else if(arata=="dm"){
					if(plus){
						xpac+=4;
						PlayerPrefs.SetInt("xp",xpac);
						PlayerPrefs.Save();
						cashac+=75;
						PlayerPrefs.SetInt("cash",cashac);
						PlayerPrefs.Save();
						score+=75;
						PlayerPrefs.SetInt("score",score);
						PlayerPrefs.Save();
						plus=false;
					}
				}
				GUI.skin.box.fontSize=	Screen.width/19;
				GUI.color=new Color32(255,50,0,255);
				GameObject.Find("rezultat").gameObject.renderer.material.mainTexture=lost;
			}GUI.color=Color.white;
			if(GUI.Button(new Rect(Screen.width*0.8f,Screen.height*0.7f,Screen.width*0.2f,Screen.width*0.12f),done)){
				Application.LoadLevel(5);
			}
		}
		// Re-arms the payout for the next race while the player is back in scene 2.
		if(Application.loadedLevel==2){
			plus=true;
		}
		if(loading){
			depth=-3;
			GUI.depth=(int)depth;
			GUI.Box(new Rect(Screen.width*0.275f,Screen.height*0.45f,Screen.width*0.45f,Screen.height*0.25f),load);
			// gonext grows only while the loading box is drawn; Update reads it to trigger the
			// scene-3 load.
			gonext+=Time.deltaTime;
		}
		if(nocardis){
			GUI.depth=(int)dept;
			GUI.Box(new Rect(Screen.width*0.5f-Screen.width*0.15f,Screen.height*0.5f,Screen.width*0.4f,Screen.height*0.2f),nocar);
			GUI.depth=0;
		}
	}
	/// <summary>
	/// Sets the three track labels and starts with arata "none". No description or race button
	/// shows in scene 2 until a track button is pressed.
	/// </summary>
	public void Main () {
		textdk=" Vegas Ave. Race";
		textks=" Boardwalk Ave. Race";
		textdm=" Kentucky Ave. Race";
		arata="none";
	}
	
	
}
