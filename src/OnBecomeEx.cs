/*
 * Reports whether this object's Renderer is seen by any camera and copies the answer into a public
 * field each frame.
 */
using UnityEngine;

public class OnBecomeEx : MonoBehaviour {
 
     public bool isTheAppleVisible;
 
 
     void Update () {
     isTheAppleVisible= IsObjectVisible();
 }
 
     public bool IsObjectVisible ()
 {
         if (GetComponent <Renderer>().isVisible)
             return true;
 
  return false;
     }
 }
