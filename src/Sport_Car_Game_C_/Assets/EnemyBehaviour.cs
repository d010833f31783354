using UnityEngine;

public class EnemyBehaviour : MonoBehaviour {
	
	public GameObject enemycar;
	public float pace;
	// Update is called once per frame
	public void Update () {
		enemycar.transform.Translate(0,0,-pace*Time.deltaTime);
	}
	public void Main () {
		enemycar=GameObject.FindGameObjectWithTag("bruno");
		string arata=GameObject.Find("activity").GetComponent<activity>().arata;
		if(arata=="ks"){
			pace=9;
		}else if(arata=="dk"){
			pace=11;
		}else if(arata=="dm"){
			pace=13;
		}
	}
}
