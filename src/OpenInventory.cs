/*
 * Toggles the inventory object if called during the frame the b key goes down. It reads input only
 * when ActivateObject is called, not on its own.
 */
using UnityEngine;

public class OpenInventory : MonoBehaviour
{
    public GameObject activeGameObject;

   public void ActivateObject(){
       if(activeGameObject.activeSelf == false){
           if(Input.GetKeyDown("b")){
               activeGameObject.SetActive(true);
           }    
       }
       else{
           if(Input.GetKeyDown("b")){
               activeGameObject.SetActive(false);

           }  
       }
   }
  
}
