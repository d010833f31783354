using UnityEngine;

public class showroom : MonoBehaviour {
	
	public string[] cars={"Fiorria","Lorgwinn","DeKram","Sewrool","Nexion","Bewner"};
	public Texture2D next;
	public void OnGUI (){
		GUI.backgroundColor=new Color(0,0,0,0);
		GUI.color=Color.white;
		for(int i=0;i<cars.Length;i++){
			if(GUI.Button(new Rect(Screen.width*0.02f+Screen.width*0.16f*i,Screen.height*0.4f,Screen.width*0.16f,Screen.height*0.2f),cars[i])){
				PlayerPrefs.SetString("car",cars[i]);
				PlayerPrefs.Save();
			}
		}
		if(GUI.Button(new Rect(Screen.width*0.71f,Screen.height*0.725f,Screen.width*0.25f,Screen.height*0.2f),next)){
			Application.LoadLevel(2);
		}
	}
}
