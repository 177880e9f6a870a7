using UnityEngine;

public class EffectsScore : MonoBehaviour {
 public GameObject Effects;
 public Animator animator;
 public static EffectsScore myAddress;


 void Awake(){
   // The last instance to run Awake becomes the shared myAddress.
   myAddress=this;
 }

 public void ScoreUpdate(bool UpdateBestScore=false){
   Instantiate(Effects);
   animator.SetTrigger("Update");
   if (UpdateBestScore) {
     // A best-score update adds a second effect at a fixed world point.
     Instantiate(Effects,new Vector3(0.56f,3.7f,0),Effects.transform.rotation);
   }
 }


}
