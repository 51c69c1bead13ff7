/*
 * Runs a staged tutorial for running, jumping and landing on an endless track built from a small
 * pool of platform clones. Each frame, Update keeps the hint text ahead of the player and moves
 * every platform the player has passed to the front of the track. It then advances the
 * tutorialProgram state machine. Each platform move also advances timeStep, so slugSpent measures
 * distance in platforms since the checkpoint slugTotal, and every stage change depends on it.
 * Stage 9 takes platform heights and gaps from segments; every other stage uses holeHeight.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class slug_tutorial : MonoBehaviour
{
	public LoadAndScore_mysql LS;

	public bool tutorialendbool;

	/// <summary>
	/// The number of platform clones in the pool; the track never holds more than this.
	/// </summary>
	public int nSlug = 3;

	public Transform player1;

	public GameObject text1;

	public float textPositionZ = 120f;

	public float textPositionY = 20f;

	public FadeAndLoad FadeAndLoad;

	public CharacterController player1Controller;

	/// <summary>
	/// The length of one platform along z and the height of one level step. Heights are stored in
	/// levels and multiplied by this value.
	/// </summary>
	public int slugSize = 40;

	public NewCon newcon;

	public level_segment segments;

	/// <summary>
	/// Counts the platforms moved forward by updateSlug or updateSlugCurve. It is the distance
	/// clock that every stage runs on.
	/// </summary>
	private float timeStep;

	/// <summary>
	/// The index of the most recently placed platform, stored boxed. The next recycled platform
	/// goes one slugSize beyond its z.
	/// </summary>
	private object lastSlug;

	private UnityScript.Lang.Array slugArray = new UnityScript.Lang.Array();

	private int holeHeight;

	/// <summary>
	/// The floor level in level units. It only decreases, by HoleDeep, after a fall in stage 2, 9
	/// or 11.
	/// </summary>
	private int levelHeight;

	private Vector3 slugAllocation;

	public int tutorialStage;

	private float slugSpent;

	private int slugTotal;

	public int slugGoal_Sprint0 = 70;

	public int slugGoal_Sprint1 = 20;

	public int slugGoal_Sprint4 = 20;

	public int slugGoal_Sprint8 = 40;

	private int jump_y;

	public int slugSpentHoleBegin = 40;

	public int HoleDeep = 10;

	/// <summary>
	/// The index of the last platform placed while holeHeight was below levelHeight. After a fall,
	/// stage 2 resumes placing from this platform.
	/// </summary>
	private int slugEdge;

	public AnimationCurve height_jump_curve;

	public int consecutiveJumpsToWin = 3;

	private int consecutiveJumps;

	private int slugSpentInAir;

	private bool isHolding;

	public int slugSpentLandBegin = 100;

	public int HoleLandDeep = 10;

	private int consecutiveLandings;

	private bool hasLanded;

	private bool startLanding;

	public int CumulativeHolesLenght = 40;

	public int LandTestLimitBegin = 24;

	public int LandTestLimitEnd = 18;

	/// <summary>
	/// Read from the Controls pref. A value of 0 selects the hold-to-run prompts and checks; any
	/// other value uses the inverted ones.
	/// </summary>
	private int controlType;

	/// <summary>
	/// The index arrives as an object because lastSlug is an object field. Int indexes are boxed on
	/// the way in and unboxed here.
	/// </summary>
	public virtual GameObject getSlugObject(object index)
	{
		return slugArray[RuntimeServices.UnboxInt32(index)] as GameObject;
	}

	public virtual void Awake()
	{
		controlType = PlayerPrefs.GetInt("Controls");
		// At least one object tagged units must exist. The first one is the template for every
		// clone, and the clones are spaced 40 apart on z starting at 0.
		GameObject[] units = GameObject.FindGameObjectsWithTag("units");
		for (int index = 0; index < nSlug; index++)
		{
			slugArray.Push(UnityEngine.Object.Instantiate(units[0], new Vector3(0f, 0f, index * 40), Quaternion.identity) as GameObject);
		}
		// When Quality is 1, each clone's first child gets the Diffuse shader and loses its
		// texture.
		if (PlayerPrefs.GetInt("Quality") == 1)
		{
			Shader diffuseShader = Shader.Find("Diffuse");
			Renderer childRenderer;
			for (int index = 0; index < nSlug; index++)
			{
				childRenderer = (slugArray[index] as GameObject).transform.GetChild(0).renderer;
				childRenderer.material.shader = diffuseShader;
				childRenderer.material.mainTexture = null;
			}
		}
		// The last clone has the largest z, so with 3 clones at z 0, 40 and 80, the first recycled
		// platform goes to z 120.
		lastSlug = nSlug - 1;
		timeStep = 0f;
		holeHeight = 0;
		levelHeight = 0;
		slugEdge = 0;
		consecutiveLandings = 0;
	}

	private void tutorialProgram()
	{
		// After each transition, slugTotal is set to timeStep so the next stage counts from zero.
		switch (tutorialStage)
		{
		case 0:
			// With controlType 0, progress grows only while Action is held, and a release restarts
			// it. With other control types, holding restarts it instead. For example, 35 of 70
			// platforms shows "50 %".
			if (controlType == 0)
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "Hold any button to run";
				if (newcon.action)
				{
					slugSpent = timeStep - slugTotal;
					string percent = (slugSpent / slugGoal_Sprint0 * 100f).ToString("0");
					((TextMesh)text1.GetComponent(typeof(TextMesh))).text = percent + " %";
					// While progress grows, the text moves 0.2 further ahead of the player each
					// frame. It snaps back to 120 when progress resets.
					textPositionZ += 0.2f;
				}
				else
				{
					slugSpent = 0;
					slugTotal = (int)timeStep;
					textPositionZ = 120f;
				}
			}
			else if (newcon.action)
			{
				slugSpent = 0;
				slugTotal = (int)timeStep;
				textPositionZ = 120f;
			}
			else
			{
				slugSpent = timeStep - slugTotal;
				string autoText = "running is auto: " + (slugSpent / slugGoal_Sprint0 * 100f).ToString("0");
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = autoText + " %";
				textPositionZ += 0.2f;
			}
			if (!(slugSpent < slugGoal_Sprint0))
			{
				tutorialStage = 1;
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			break;
		case 1:
			textPositionZ = 120f;
			((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "100 %";
			slugSpent = timeStep - slugTotal;
			if (!(slugSpent < slugGoal_Sprint1))
			{
				tutorialStage = 2;
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			break;
		case 2:
			// With the default values, the prompt shows for the first 32 platforms of each
			// attempt.
			if (slugSpent <= slugSpentHoleBegin - 8)
			{
				if (controlType == 0)
				{
					((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "release to jump";
				}
				else
				{
					((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "hold any button to jump";
				}
			}
			else if (consecutiveJumps > 0)
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = consecutiveJumps + " / " + consecutiveJumpsToWin;
			}
			else
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			slugSpent = timeStep - slugTotal;
			// The jump curve gives the height in levels at this distance. updateSlug applies it to
			// platforms placed from now on.
			holeHeight = (int)height_jump_curve.Evaluate(slugSpent);
			// A drop below the floor counts as a miss, for example y < 0 at first and y < -400
			// once levelHeight is -10. The floor drops by HoleDeep, placement resumes after
			// slugEdge and the streak resets.
			if (!(player1.position.y >= levelHeight * slugSize))
			{
				slugTotal = (int)timeStep;
				slugSpent = 0;
				levelHeight -= HoleDeep;
				lastSlug = slugEdge;
				consecutiveJumps = 0;
			}
			// Passing more than slugSpentHoleBegin + nSlug platforms (43 by default) without
			// falling counts one cleared jump and restarts the count.
			if (!(slugSpent <= slugSpentHoleBegin + nSlug))
			{
				slugTotal = (int)timeStep;
				consecutiveJumps++;
				slugSpent = 0;
			}
			// The streak rises by one per cleared hole, so an exact match is enough to detect the
			// goal.
			if (consecutiveJumps == consecutiveJumpsToWin)
			{
				tutorialStage = 4;
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			break;
		case 3:
			break;
		// Shows a fixed "3 / 3" for slugGoal_Sprint4 platforms, then moves on to stage 5.
		case 4:
			((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "3 / 3";
			slugSpent = timeStep - slugTotal;
			if (!(slugSpent < slugGoal_Sprint4))
			{
				tutorialStage = 5;
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			break;
		case 5:
			if (controlType == 0)
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "landing is important";
			}
			else
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "landing is important";
			}
			slugSpent = timeStep - slugTotal;
			if (!(slugSpent < slugGoal_Sprint4))
			{
				tutorialStage = 6;
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			break;
		case 6:
			// The count runs only while the player is airborne. Stage 7 starts once one airborne
			// spell lasts for more than 6 platforms.
			if (player1Controller.isGrounded)
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "jump!";
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			else
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = string.Empty;
				slugSpent = timeStep - slugTotal;
			}
			if (!(slugSpent <= 6f))
			{
				tutorialStage = 7;
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			break;
		case 7:
			slugSpent = timeStep - slugTotal;
			// Releasing Action clears the flag. The flag can be set again only while the prompt is
			// showing, which is during the first 13 platforms.
			if (newcon.actionup)
			{
				isHolding = false;
			}
			if (slugSpent >= 13f)
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			else if (controlType == 0)
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "hold to land";
				if (newcon.action)
				{
					isHolding = true;
				}
			}
			else
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "release to land";
				if (!newcon.action)
				{
					isHolding = true;
				}
			}
			// Touching the ground ends the attempt. A correct input moves on to stage 8; otherwise
			// stage 6 repeats the jump.
			if (player1Controller.isGrounded)
			{
				if (isHolding)
				{
					tutorialStage = 8;
					slugSpent = 0;
					slugTotal = (int)timeStep;
					consecutiveJumps = 0;
				}
				else
				{
					tutorialStage = 6;
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
			}
			break;
		case 8:
			slugSpent = timeStep - slugTotal;
			((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "land on each platform";
			slugSpent = timeStep - slugTotal;
			if (!(slugSpent < slugGoal_Sprint8))
			{
				tutorialStage = 9;
				// startLanding stays false, so landings are not counted until the test passes
				// LandTestLimitBegin.
				startLanding = false;
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			break;
		case 9:
			((TextMesh)text1.GetComponent(typeof(TextMesh))).text = consecutiveLandings + " / " + consecutiveJumpsToWin;
			// A fall means y is more than one level below the floor, for example y < -40 while
			// levelHeight is 0. The track is then rebuilt from the rearmost platform, and stage 10
			// shows the retry text.
			if (!(player1.position.y + slugSize >= levelHeight * slugSize))
			{
				slugTotal = (int)timeStep;
				slugSpent = 0;
				levelHeight -= HoleDeep;
				holeHeight = 0;
				lastSlug = 0;
				for (int i = 0; i < nSlug; i++)
				{
					// Keeps the platform with the smallest z, which becomes the anchor for the
					// next placements.
					if (!(getSlugObject(i).transform.position.z >= getSlugObject(lastSlug).transform.position.z))
					{
						lastSlug = i;
					}
				}
				slugAllocation.x = 0f;
				slugAllocation.y = 0f;
				slugAllocation.z = 0f;
				hasLanded = false;
				startLanding = false;
				for (int j = 0; j < nSlug; j++)
				{
					// Platforms hidden as gaps by updateSlugCurve are shown again for the retry.
					getSlugObject(j).active = true;
				}
				consecutiveLandings = 0;
				tutorialStage = 10;
			}
			// Each move from air to ground counts once. hasLanded blocks further counts until the
			// player leaves the ground.
			if (startLanding)
			{
				if (player1Controller.isGrounded && !hasLanded)
				{
					consecutiveLandings++;
					hasLanded = true;
				}
				if (!player1Controller.isGrounded)
				{
					hasLanded = false;
				}
			}
			if (!(slugSpent <= LandTestLimitBegin))
			{
				startLanding = true;
			}
			// After more than CumulativeHolesLenght platforms, the test moves on to stage 11,
			// where updateSlug places the platforms.
			if (!(slugSpent <= CumulativeHolesLenght))
			{
				tutorialStage = 11;
				slugSpent = 0;
				slugTotal = (int)timeStep;
			}
			// This runs after the checks above, so those checks see the previous frame's count.
			slugSpent = timeStep - slugTotal;
			break;
		// Shows the retry text for CumulativeHolesLenght platforms, then reruns the landing test
		// from stage 9.
		case 10:
			((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "try again";
			slugSpent = timeStep - slugTotal;
			if (!(slugSpent < CumulativeHolesLenght))
			{
				slugSpent = 0;
				slugTotal = (int)timeStep;
				tutorialStage = 9;
			}
			slugSpent = timeStep - slugTotal;
			break;
		case 11:
			slugSpent = timeStep - slugTotal;
			if (!(player1.position.y + slugSize >= levelHeight * slugSize))
			{
				slugTotal = (int)timeStep;
				slugSpent = 0;
				levelHeight -= HoleDeep;
				holeHeight = 0;
				lastSlug = 0;
				for (int k = 0; k < nSlug; k++)
				{
					if (!(getSlugObject(k).transform.position.z >= getSlugObject(lastSlug).transform.position.z))
					{
						lastSlug = k;
					}
				}
				slugAllocation.x = 0f;
				slugAllocation.y = 0f;
				slugAllocation.z = 0f;
				hasLanded = false;
				startLanding = false;
				for (int l = 0; l < nSlug; l++)
				{
					getSlugObject(l).active = true;
				}
				consecutiveLandings = 0;
				slugSpent = 0;
				slugTotal = (int)timeStep;
				tutorialStage = 10;
			}
			// Landings keep counting while at most LandTestLimitEnd platforms have passed. After
			// that, three or more landings pass the test. With fewer, the prompt stays until
			// CumulativeHolesLenght platforms have passed, and then stage 9 restarts from zero.
			if (!(slugSpent <= LandTestLimitEnd))
			{
				if (consecutiveLandings >= 3)
				{
					slugSpent = 0;
					slugTotal = (int)timeStep;
					tutorialStage = 12;
				}
				else
				{
					((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "land on each platform";
					if (!(slugSpent < CumulativeHolesLenght))
					{
						slugSpent = 0;
						consecutiveLandings = 0;
						slugTotal = (int)timeStep;
						startLanding = false;
						tutorialStage = 9;
					}
				}
			}
			else
			{
				((TextMesh)text1.GetComponent(typeof(TextMesh))).text = consecutiveLandings + " / " + consecutiveJumpsToWin;
				if (startLanding)
				{
					if (player1Controller.isGrounded && !hasLanded)
					{
						consecutiveLandings++;
						hasLanded = true;
					}
					if (!player1Controller.isGrounded)
					{
						hasLanded = false;
					}
				}
			}
			break;
		case 12:
			((TextMesh)text1.GetComponent(typeof(TextMesh))).text = "well done";
			slugSpent = timeStep - slugTotal;
			// After 30 platforms, the text offset eases 2% per frame toward 0, so the text closes
			// in on the player, and the ending starts.
			if (!(slugSpent < 30f))
			{
				textPositionZ = Mathf.Lerp(textPositionZ, 0f, 0.02f);
				FadeAndLoad.impatto = 3;
				// tutorialEnd sets this flag before its first wait, so the ending coroutine starts
				// only once.
				if (!tutorialendbool)
				{
					StartCoroutine_Auto(tutorialEnd());
				}
			}
			break;
		default:
			Debug.Log("[ERROR] Tutorial Stage not recognized");
			break;
		}
	}

	private void updateSlug()
	{
		for (int i = 0; i < nSlug; i++)
		{
			// Skips platforms whose centre is still ahead of the player. slugSize / 2 is integer
			// division, 20 by default, so a platform at z 0 is recycled once the player passes z
			// 20.
			if (getSlugObject(i).transform.position.z + slugSize / 2 >= player1.position.z)
			{
				continue;
			}
			Vector3 position = getSlugObject(i).transform.position;
			// The height is (levelHeight + holeHeight) levels, for example (-10 + 2) × 40 = -320.
			position.y = (levelHeight + holeHeight) * slugSize;
			getSlugObject(i).transform.position = position;
			if (holeHeight < levelHeight)
			{
				slugEdge = i;
			}
			Vector3 position2 = getSlugObject(i).transform.position;
			// Places this platform one slugSize past the last one placed, for example after z 80
			// comes z 120.
			position2.z = getSlugObject(lastSlug).transform.position.z + slugSize;
			getSlugObject(i).transform.position = position2;
			getSlugObject(i).transform.position = getSlugObject(i).transform.position + slugAllocation;
			getSlugObject(i).active = true;
			// Each recycled platform advances the distance clock by one.
			timeStep += 1f;
			lastSlug = i;
		}
	}

	private void updateSlugCurve()
	{
		for (int i = 0; i < nSlug; i++)
		{
			if (!(getSlugObject(i).transform.position.z + slugSize / 2 >= player1.position.z))
			{
				// Height and presence come from the tutorial layout in segments at the current
				// distance. A platform_land value of zero leaves a gap.
				holeHeight = (int)segments.platform_height("tutorial", slugSpent);
				Vector3 position = getSlugObject(i).transform.position;
				position.y = (levelHeight + holeHeight) * slugSize;
				getSlugObject(i).transform.position = position;
				Vector3 position2 = getSlugObject(i).transform.position;
				position2.z = getSlugObject(lastSlug).transform.position.z + slugSize;
				getSlugObject(i).transform.position = position2;
				if (segments.platform_land("tutorial", slugSpent) != 0)
				{
					getSlugObject(i).active = true;
				}
				else
				{
					getSlugObject(i).active = false;
				}
				timeStep += 1f;
				lastSlug = i;
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 1f);
	}

	/// <summary>
	/// The text follows the player before platforms move and the stage logic runs. A stage change
	/// therefore affects which placement method runs only from the next frame.
	/// </summary>
	public virtual void Update()
	{
		Vector3 position = text1.transform.position;
		position.z = player1.position.z + textPositionZ;
		text1.transform.position = position;
		Vector3 position2 = text1.transform.position;
		position2.y = player1.position.y + textPositionY;
		text1.transform.position = position2;
		if (tutorialStage == 9)
		{
			updateSlugCurve();
		}
		else
		{
			updateSlug();
		}
		tutorialProgram();
	}

	/// <summary>
	/// Marks the level complete on LS and starts its endLevel coroutine, then loads MAIN_MENU three
	/// seconds later.
	/// </summary>
	public virtual IEnumerator tutorialEnd()
	{
		tutorialendbool = true;
		LS.endLevelManaged = false;
		LS.isLevelComplete = 1;
		StartCoroutine_Auto(LS.endLevel());
		yield return new WaitForSeconds(3f);
		Application.LoadLevel("MAIN_MENU");
	}

	public virtual void Main()
	{
	}
}
