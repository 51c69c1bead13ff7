/*
 * Controls the player's speed boost and its screen effect. FixedUpdate sets
 * CharacterMotor.acceleration1 to boost or normalAcceleration. Update picks the FotonicaEffect
 * mode from forward speed and boost state, and eases its aberration colours and warps. Boosting
 * needs the player grounded and slower than lento. NewCon.action must be set for control type 0;
 * otherwise it must be clear, though Update only accepts type 1 for that clear case. Flat mode
 * (Quality 1) shows a white or gold flat colour instead of aberration.
 */
using UnityEngine;

[System.Serializable]
public class Boost : MonoBehaviour {

	public CharacterController player1;
	public float lento = 10f,blur=10f,colour=10f,dark=10f;
	public float boost=100f;
	public float normalAcceleration = 10f;
	public float normalize = .01f;
	public float timeEffect = .01f;
	
	public NewCon NewCon;

	public FotonicaEffect effect; 
	
	private CharacterMotor characterMotor;
	
	private Color aberrationColorOriginal1;
	private Color aberrationColorOriginal2;
	
	private float aberrationWarpOriginal1;
	private float aberrationWarpOriginal2;
	
	private bool flatMode = false;
	private int controlType;
	
	// Use this for initialization
	void Start ()
	{
		// The local z of the "perno" object comes from the CameraDist preference, or 40 when that
		// preference is unset.
		GameObject perno = GameObject.Find("perno");
		if(perno!=null)
		{
			var camdist=40;
			camdist=PlayerPrefs.GetInt("CameraDist", camdist);
			Vector3 pernoPosition = perno.transform.localPosition;
			pernoPosition.z=camdist;
			perno.transform.localPosition=pernoPosition;
		}
		
		// GetInt returns 0 when Controls was never saved, so the touchscreen rule is the default.
		controlType = PlayerPrefs.GetInt("Controls");
		
		
		characterMotor 		    = (CharacterMotor) GetComponent(typeof(CharacterMotor));

		// Saves the inspector's aberration values as lerp targets, then starts neutral (white, no
		// warp), so the effect only builds up while boosting.
		aberrationColorOriginal1    = effect.aberrationColor1; 
		aberrationColorOriginal2    = effect.aberrationColor2; 
		
		aberrationWarpOriginal1     = effect.aberrationWarp1; 
		aberrationWarpOriginal2     = effect.aberrationWarp2; 
		
		effect.aberrationColor1 	= Color.white; 
		effect.aberrationColor2 	= Color.white; 
		
		effect.aberrationWarp1      = 0; 
		effect.aberrationWarp2      = 0; 
		
		flatMode = PlayerPrefs.GetInt("Quality") == 1; 
	}
	
	void FixedUpdate ()
	{
			
 
			if(controlType==0)//easy simple touchscreen mode
			if (player1.velocity.z < lento && player1.isGrounded && this.NewCon.action){

				// acceleration1 is rewritten on every physics step, so the boost lasts only while
				// the condition holds.
				characterMotor.acceleration1 = boost;

			} else {

				characterMotor.acceleration1 =normalAcceleration;
			}
		else//normal handsete
		{
			if (player1.velocity.z < lento && player1.isGrounded && !this.NewCon.action){

				characterMotor.acceleration1 = boost;

			} else {

				characterMotor.acceleration1 =normalAcceleration;
			}
			
			
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		// Standing still shows plain aberration, or white in flat mode.
		if(player1.velocity.z==0)
		{
			if(flatMode)
			{
				effect.mode=FotonicaEffect.enMode.FlatColor;
				effect.flatModeSceneColor=Color.white;
			}
			else
				effect.mode= FotonicaEffect.enMode.Aberration;
		}
		else if (player1.velocity.z < lento && player1.isGrounded && (((controlType==0)&&this.NewCon.action)||((controlType==1)&& !this.NewCon.action))){
			if(flatMode)
			{
				effect.mode=FotonicaEffect.enMode.FlatColor;
				effect.flatModeSceneColor=Color.white;
			}
			else
			{
				// Each frame moves the aberration a fraction timeEffect toward the saved
				// originals. At 0.01 that closes about 1% of the remaining gap per frame, so the
				// fade depends on frame rate.
				effect.mode = FotonicaEffect.enMode.AberrationRev;
				
				
				effect.aberrationColor1 			=  Color.Lerp(effect.aberrationColor1, aberrationColorOriginal1,  timeEffect); 
				effect.aberrationColor2 			=  Color.Lerp(effect.aberrationColor2, aberrationColorOriginal2,  timeEffect); 
				
				effect.aberrationWarp1 			    =  Mathf.Lerp(effect.aberrationWarp1, aberrationWarpOriginal1,  timeEffect); 
				effect.aberrationWarp2 			    =  Mathf.Lerp(effect.aberrationWarp2, aberrationWarpOriginal2,  timeEffect); 
			}
		} 
		else if(player1.velocity.z < 600){
			
			// Not boosting and below 600: flat mode goes white. Otherwise colours ease back to
			// white and warps to 0 at rate normalize, and the mode switches to Aberration once
			// warp1 drops under 0.001.
			if(flatMode) {
				effect.mode=FotonicaEffect.enMode.FlatColor;
				effect.flatModeSceneColor=Color.white;
			}
			
			else if(effect.aberrationWarp1 < 0.001f) {
				
				effect.mode = FotonicaEffect.enMode.Aberration;
			}
			else {
				
				effect.aberrationColor1 			=  Color.Lerp(effect.aberrationColor1,Color.white,  normalize); 
				effect.aberrationColor2 			=  Color.Lerp(effect.aberrationColor2,Color.white,  normalize); 
				
				effect.aberrationWarp1 			    =  Mathf.Lerp(effect.aberrationWarp1, 0,  normalize); 
				effect.aberrationWarp2 			    =  Mathf.Lerp(effect.aberrationWarp2, 0,  normalize); 
			}
		} else {
			
			// At 600 or more, Color mode is used; in flat mode the scene colour eases toward
			// flatModeGoldColor instead.
			if(flatMode)
				effect.flatModeSceneColor=Color.Lerp(effect.flatModeSceneColor,effect.flatModeGoldColor,normalize);
			else
				effect.mode = FotonicaEffect.enMode.Color;
 		}
 	}
	
	void Main () {
	}
}
