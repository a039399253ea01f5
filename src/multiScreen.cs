/*
 * Awake reads the screen's height-to-width ratio: below 1.6 both player objects shrink to 0.75,
 * and below 1.77 shopcoin scales to ratio minus 0.7, so 1.5 gives 0.8.
 */
using UnityEngine;

public class multiScreen : MonoBehaviour
{
   public GameObject EnemyOBJ;
   public GameObject MyOBJ;
   float tl ;
   public Transform Topbar1, Topbar2, VisitGame,shopcoin;

   void Awake(){
       tl = (float)Screen.height/Screen.width;
       if(tl < 1.6f){
           EnemyOBJ.transform.localScale=new Vector3(0.75f,0.75f,1);
           MyOBJ.transform.localScale=new Vector3(0.75f,0.75f,1);
       }
       if(tl<1.77f){
           shopcoin.localScale =new Vector3(tl-0.7f,tl-0.7f,tl-0.7f);
       }
   }
   void Start()
   {}
}
