/*
 * Drives the player's car along one axis with gear-limited speed, steers a chase camera, and draws
 * a speedometer and shift prompts. Main looks up the car named by the "car" PlayerPrefs key,
 * parents the main camera to it, places it and finds its four wheel objects. Update exchanges gear
 * with the Gears component on "Gars", ramps sped toward gear*8, moves the car and spins the
 * wheels. OnGUI derives the needle angle and shift hint from the same sped/gear ratio. sped and
 * gear are static, so all carGo instances share them.
 */
using UnityEngine;

public class carGo : MonoBehaviour {

	public string mas;
	public GameObject masina;
	public GameObject cam;
	static public float sped;
	public GameObject roataFata;
	public GameObject roataSpate;
	public GameObject roataFata2;
	public GameObject roataSpate2;
	static public int gear=1;
	public Texture2D icon;
	private float rotAngle = 0;
	private Vector2 pivotPoint;
	public bool rot=true;
	public GameObject dusman;
		public float dif;	
		public float camPos=20;
	// Update is called once per frame
	public void Update () {
print("My speed is: "+sped);
		// camPos falls by 0.03 per frame from 20 to -15. The camera's z offset sweeps from +20 to
		// -15 relative to the car. Its x offset 40-|camPos| goes 20, then 40 at camPos 0, then 25.
		if(camPos>-15){
			camPos-=0.03f;	
		}
		dusman=GameObject.FindGameObjectWithTag("bruno");
		cam.transform.LookAt(new Vector3(masina.transform.position.x-2.5f,masina.transform.position.y+0.5f,masina.transform.position.z));
		float move;
		Vector3 camY=cam.transform.position;
		camY.y=5;
		cam.transform.position=camY;
		
		// dif is the z gap to the object tagged "bruno", clamped to the range -5..10.
		dif=dusman.transform.position.z-masina.transform.position.z;
		if(dif<-5){
			dif=-5;
		}else if(dif>10){
			dif=10;
		}
		
			Vector3 camZ=cam.transform.position;
			camZ.z=masina.transform.position.z+camPos;
			cam.transform.position=camZ;
		
		
		
		Vector3 camX=cam.transform.position;
		camX.x=masina.transform.position.x+40-Mathf.Abs(camPos);
		cam.transform.position=camX;
		// gear is read from Gars before key handling and written back after, so Gears keeps it
		// between frames. Space raises it up to 7, since the guard is gear>6; b lowers it down to
		// 1.
		gear=GameObject.Find("Gars").GetComponent<Gears>().gear;
		if(Input.GetKeyDown("space")){
			if(gear>6){
			}else{
				gear+=1;
			}
			
			
		}else if(Input.GetKeyDown("b")){
			if(gear>1){
				gear-=1;
			}
		}
		GameObject.Find("Gars").GetComponent<Gears>().gear=gear;
			// Engine pitch follows the speed/gear ratio; gear 1 at sped 8 gives (8.1/1.1)/6.5 ≈
			// 1.13.
			masina.audio.pitch=((sped+0.1f)/(gear+0.1f))/6.5f;
		
		// Speed caps at gear*8, so gear 3 gives 24, and downshifting clamps it at once. Below the
		// cap it grows per frame by 0.3/gear*(0.3+gear/10). gear/10 is integer division, so for
		// gears 1–7 this is 0.09/gear, e.g. 0.03 in gear 3.
		if(sped>=gear*8){
			sped=gear*8;
		}else if(sped<gear*8){
		sped+=0.3f/gear*(0.3f+gear/10);
		}
		move=sped;
		move*=Time.deltaTime;
		// Each car name gets its own local axis and sign: Fiorria moves on -y, Lorgwinn on +z, the
		// other four on -z. A name not listed does not move.
		if(mas=="Fiorria"){
			masina.gameObject.transform.Translate(0, -move,0);
		}
		else if(mas=="Lorgwinn"){
			masina.gameObject.transform.Translate(0,0,move);
		}else if(mas=="DeKram" || mas=="Sewrool" || mas=="Nexion" || mas=="Bewner"){
			masina.gameObject.transform.Translate(0,0,-move);
		}
		// Wheels turn 160 degrees per unit moved, around their local y axis.
		roataFata.gameObject.transform.Rotate(0,-move*160,0);
		roataSpate.gameObject.transform.Rotate(0,-move*160,0);
		roataFata2.gameObject.transform.Rotate(0,-move*160,0);
		roataSpate2.gameObject.transform.Rotate(0,-move*160,0);
		
		}
	public void OnGUI (){
		
		GUI.backgroundColor=new Color(0,0,0,0);
		GUI.skin.box.fontSize=(int)(Screen.width*0.04f);
		// Shift hints use -135+(sped+0.1)/(gear+0.1)*30: 55 to below 75 shows GET READY, 75 to
		// below 85 shows SHIFT NOW. Gear 2 at sped 14.6 gives -135+7*30 = 75, which shows SHIFT
		// NOW.
		if((-135+((sped+0.1f)/(gear+0.1f))*30)>=55&&(-135+((sped+0.1f)/(gear+0.1f))*30)<75){
			GUI.color=new Color(0.25f,0.56f,0.84f,1);
			GUI.skin.box.alignment=TextAnchor.MiddleCenter;
			GUI.skin.box.fontStyle=FontStyle.Bold;
			GUI.Box(new Rect(Screen.width*0.35f,Screen.height*0.05f,Screen.width*0.3f,Screen.width*0.1f),"GET READY");
		}else if((-135+((sped+0.1f)/(gear+0.1f))*30)>=75&&(-135+((sped+0.1f)/(gear+0.1f))*30)<85){
			GUI.color=new Color(0.45f,0.84f,0.25f,1);
			GUI.skin.box.alignment=TextAnchor.MiddleCenter;
			GUI.skin.box.fontStyle=FontStyle.Bold;
			GUI.Box(new Rect(Screen.width*0.35f,Screen.height*0.05f,Screen.width*0.3f,Screen.width*0.1f),"SHIFT NOW");
		}
					GUI.skin.box.alignment=TextAnchor.MiddleCenter;
		GUI.skin.box.fontSize=(int)(Screen.width*0.02f);
		// Displayed speed is ceil(sped)*5; sped 7.2 shows 40.
		int spe=Mathf.CeilToInt(sped)+Mathf.CeilToInt(sped)*4;
			GUI.Box(new Rect(Screen.width*0.455f,Screen.height*0.671f,Screen.width*0.1f,Screen.width*0.05f),""+spe);
		pivotPoint = new Vector2(Screen.width*0.507f+3,Screen.height*0.66f+Screen.height*0.135f);
		// The rotation applies to everything drawn after it in this call, using the rotAngle
		// computed on the previous call, since it is updated below.
		GUIUtility.RotateAroundPivot (rotAngle, pivotPoint);
		GUI.DrawTexture(new Rect(Screen.width*0.507f,Screen.height*0.66f,Screen.height*0.018f,Screen.height*0.18f),icon);
		// Caps at 120 when the factor-30 value reaches 120; below that the angle uses factor 35. A
		// ratio of 7 gives -135+245 = 110.
		if((-135+((sped+0.1f)/(gear+0.1f))*30)>=120){
			rotAngle=120;
		}else if((-135+((sped+0.1f)/(gear+0.1f))*30)<120){
		rotAngle=-135+((sped+0.1f)/(gear+0.1f))*35;
		}
	}
	/// <summary>
	/// Needs scene objects named exactly as the stored car and "Main Camera". z is set to 43.5 for
	/// every car, while each car name sets its own height and wheel object names.
	/// </summary>
	public void Main () {
		sped=0;
		mas=PlayerPrefs.GetString("car");
		masina=GameObject.Find(mas);
		cam=GameObject.Find("Main Camera");
		cam.transform.parent=masina.transform;
		Vector3 pos=masina.gameObject.transform.position;
		pos.z=43.5f;
		masina.gameObject.transform.position=pos;
		masina.audio.Play();
		if(mas=="Sewrool"){
			pos=masina.gameObject.transform.position;
			pos.y=0;
			masina.gameObject.transform.position=pos;
			roataFata=GameObject.Find("roataFataTis");
			roataSpate=GameObject.Find("roataSpateTis");
			roataFata2=GameObject.Find("roataFataTis3");
			roataSpate2=GameObject.Find("roataSpateTis3");
		}else if(mas=="Lorgwinn"){
			pos=masina.gameObject.transform.position;
			pos.y=0.67f;
			masina.gameObject.transform.position=pos;
			roataFata=GameObject.Find("roataFataLap");
			roataSpate=GameObject.Find("roataSpateLap");
			roataFata2=GameObject.Find("roataFataLap3");
			roataSpate2=GameObject.Find("roataSpateLap3");
		}else if(mas=="Fiorria"){
			pos=masina.gameObject.transform.position;
			pos.y=0.04f;
			masina.gameObject.transform.position=pos;
			roataFata=GameObject.Find("roataFataFer");
			roataSpate=GameObject.Find("roataSpateFer");
			roataFata2=GameObject.Find("roataFataFer3");
			roataSpate2=GameObject.Find("roataSpateFer3");
		}else if(mas=="Bewner"){
			pos=masina.gameObject.transform.position;
			pos.y=0;
			masina.gameObject.transform.position=pos;
			roataFata=GameObject.Find("roataFataCah");
			roataSpate=GameObject.Find("roataSpateCah");
			roataFata2=GameObject.Find("roataFataCah3");
			roataSpate2=GameObject.Find("roataSpateCah3");
		}else if(mas=="Nexion"){
			pos=masina.gameObject.transform.position;
			pos.y=0;
			masina.gameObject.transform.position=pos;
			roataFata=GameObject.Find("roataFataBok");
			roataSpate=GameObject.Find("roataSpateBok");
			roataFata2=GameObject.Find("roataFataBok3");
			roataSpate2=GameObject.Find("roataSpateBok3");
		}else if(mas=="DeKram"){
			pos=masina.gameObject.transform.position;
			pos.y=0;
			masina.gameObject.transform.position=pos;
			roataFata=GameObject.Find("roataFataSped");
			roataSpate=GameObject.Find("roataSpateSped");
			roataFata2=GameObject.Find("roataFataSped3");
			roataSpate2=GameObject.Find("roataSpateSped3");
		}
		print(""+masina.name);
		
	}
}
