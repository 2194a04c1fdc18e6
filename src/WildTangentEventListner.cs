using UnityEngine; 
using TalriNix.SDK;
using TalriNix.SDK.ForwardClasses;
using TalriNix.SDK.Tools;
using TalriNix.SDK.UnitySDK;

/// <summary>
/// Start and Update have empty bodies, so attaching this component adds no behavior.
/// </summary>
public class WildTangentEventListner : MonoBehaviour {
   
	// Use this for initialization
    void Start() { 
       
    } 
	
	// Update is called once per frame
    void Update() {        
    }
}
