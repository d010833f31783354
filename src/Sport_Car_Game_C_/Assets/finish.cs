using UnityEngine;

public class finish : MonoBehaviour {
	
	public string stat;
	public float time;
	// Update is called once per frame
	public void Update () {
		GameObject masina=GameObject.Find(PlayerPrefs.GetString("car"));
		GameObject dusman=GameObject.FindGameObjectWithTag("bruno");
		if(stat==null){
			if(masina.transform.position.z<=transform.position.z){
				stat="winner";
			}else if(dusman.transform.position.z<=transform.position.z){
				stat="loser";
			}
		}else{
			time+=Time.deltaTime;
			if(time>1){
				Application.LoadLevel(4);
			}
		}
	}
}
