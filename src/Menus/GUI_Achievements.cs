/*
 * Shows ten achievements, as earned or empty icons, across two pages. Start reads the stored
 * progress from PlayerPrefs once and decides each achievement. It puts the matching texture into
 * currAchTextures and sets up paging and the back action that loads MENU_RECORDS. OnGUI redraws
 * every frame from those textures and currentPage, so progress earned while this scene is open
 * shows only after the scene loads again.
 */
using System;
using UnityEngine;

public class GUI_Achievements : GUI_MenuBase
{
		/// <summary>
		/// There are no selectable buttons, so the button arrays set up in Start are empty.
		/// </summary>
		private const int BTN_NUM = 0;
		private const int ACH_UNSPOKEN_RUNNER = 0;
		private const int ACH_GOLDEN_GUN = 1;
		private const int ACH_LIGHTSPEED = 2;
		private const int ACH_KILLER_RUN = 3;
		private const int ACH_LAST_STATION = 4;
		private const int ACH_SILENT_SAGE = 5;
		private const int ACH_GOLDEN_SAGE = 6;
		private const int ACH_THE_FARMER = 7;
		private const int ACH_RANDOM_MIND = 8;
		private const int ACH_LOVEPILLS = 9;
		/// <summary>
		/// Size of the flag and texture arrays. achTextures must hold at least this many entries,
		/// or Start throws an index error.
		/// </summary>
		private const int ACH_NUM = 10;

		public GUISkin guiSkin;
		public Texture mouseOverTexture;
		public Texture buttonDownTexture;
		public Texture hintTexture;
		public Texture2D achievEmpty;
		public Texture2D[] achTextures;
		public Texture2D[] currAchTextures;

		private void Start()
		{
				// Missing PlayerPrefs keys read as 0, so an achievement whose data was never saved
				// stays locked.
				bool[] achiev = new bool[ACH_NUM];
			
				if (PlayerPrefs.GetInt("totalDistance") >= 1000000) 
						achiev[ACH_UNSPOKEN_RUNNER] = true;
				if (PlayerPrefs.GetInt("bestGold") >= 3000)
						achiev[ACH_GOLDEN_GUN] = true;
				if (PlayerPrefs.GetFloat("topSpeed") >= 100.0f)
						achiev[ACH_LIGHTSPEED] = true;
				// One of the four score*-2 values reaching 10000 is enough here, e.g. 12000 on one
				// and 0 on the rest; Silent Sage below needs all four.
				if (PlayerPrefs.GetInt("score1-2") >= 10000 || PlayerPrefs.GetInt("score2-2") >= 10000
						|| PlayerPrefs.GetInt("score3-2") >= 10000 || PlayerPrefs.GetInt("score4-2") >= 10000)
						achiev[ACH_KILLER_RUN] = true;
				// All twelve complete flags must equal 1, so a single missing key blocks this
				// achievement.
				if (PlayerPrefs.GetInt("complete1-1") == 1 && PlayerPrefs.GetInt("complete2-1") == 1 && PlayerPrefs.GetInt("complete3-1") == 1 && PlayerPrefs.GetInt("complete4-1") == 1 &&
                        PlayerPrefs.GetInt("complete1-2") == 1 && PlayerPrefs.GetInt("complete2-2") == 1 && PlayerPrefs.GetInt("complete3-2") == 1 && PlayerPrefs.GetInt("complete4-2") == 1 &&
                        PlayerPrefs.GetInt("complete1-3") == 1 && PlayerPrefs.GetInt("complete2-3") == 1 && PlayerPrefs.GetInt("complete3-3") == 1 && PlayerPrefs.GetInt("complete4-3") == 1)
						achiev[ACH_LAST_STATION] = true;
				if (PlayerPrefs.GetInt("score1-2") >= 10000 && PlayerPrefs.GetInt("score2-2") >= 10000
						&& PlayerPrefs.GetInt("score3-2") >= 10000 && PlayerPrefs.GetInt("score4-2") >= 10000)
						achiev[ACH_SILENT_SAGE] = true;
				if (PlayerPrefs.GetInt("score1-3") >= 10000 && PlayerPrefs.GetInt("score2-3") >= 10000
						&& PlayerPrefs.GetInt("score3-3") >= 10000 && PlayerPrefs.GetInt("score4-3") >= 10000)
						achiev[ACH_GOLDEN_SAGE] = true;
				if (PlayerPrefs.GetInt("nature") == 1)
						achiev[ACH_THE_FARMER] = true;
				if (PlayerPrefs.GetInt("random-1") >= 25000 || PlayerPrefs.GetInt("random-2") >= 25000
						|| PlayerPrefs.GetInt("random-3") >= 25000)
						achiev[ACH_RANDOM_MIND] = true;
				// More than 999 means at least 1000.
				if (PlayerPrefs.GetInt("totalDots") > 999)
						achiev[ACH_LOVEPILLS] = true;		
				
				System.Action click = () =>
				{
				Application.LoadLevel("MENU_RECORDS");
				};
				backAction = click;
								
				currentPage = 0;
				// Two pages: the first holds six achievements and the second holds the remaining
				// four.
				PAGE_NUM = 2;
				
				buttonRect = new Rect[BTN_NUM];
				selectTextureWidht = new float[BTN_NUM];
						
				clickAction = new System.Action[BTN_NUM];
				menuButtonWidth = GUI_Service.getMenuButtonWidth();
				for(int i=0; i < BTN_NUM; i++)
				{
						selectTextureWidht[i] = 0;
				}	
				
				currAchTextures = new Texture2D[ACH_NUM];
				for (int i=0; i < ACH_NUM; i++)
				{
						// achiev is local to Start; only the chosen textures outlive it, and OnGUI
						// reads those.
						if(achiev[i])
								currAchTextures[i] = achTextures[i];
						else
								currAchTextures[i] = achievEmpty;
				}
				
				System.Action prevPage = () => {
						if(currentPage > 0)
						{
								Music_Script.Play(audio);
								currentPage--;
								if(currentPage < 0)
								{
										currentPage = PAGE_NUM - 1;
								}
						}
				};
						
				prevPageAction = prevPage;

				System.Action nextPage = () => {
						// The menu sound plays only when the page actually changes.
						if(currentPage < 1)
						{
								Music_Script.Play(audio);
								currentPage++;
								if(currentPage == PAGE_NUM)
								{
										currentPage = 0;
								}
						}
				};
						
				nextPageAction = nextPage;
		}
		
		//--------------------------------------------------------------------------------------------------------------------//
		
		private void OnGUI()
		{
				GUI.skin = guiSkin;
		
				menuRect = GUI_Service.getMenuRect();
				GUILayout.BeginArea(menuRect);
								
				//HEADER LABEL
				GUILayout.BeginHorizontal();
				// The header reads like "Page 1/2", and the arrow buttons are drawn over this
				// label's own rect.
				GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.PAGE) + " " + (currentPage+1) + "/" + PAGE_NUM, "newscore");
				
				Rect labelRect = GUILayoutUtility.GetLastRect();
				string leftArrow = "<";
				// Each arrow covers an outer part of the label. A 600-wide label gives arrows 230
				// wide, the left one at x and the right one at x+370 ending at x+600. That leaves
				// a 140-wide middle strip for the text.
				labelRect.width = labelRect.width/2-70;
				// The left arrow is drawn only past the first page and the right one only before
				// the last, so neither action can be clicked at an end.
				if(currentPage > 0 && GUI.Button(labelRect, leftArrow, "button_overlay"))
				{
						prevPageAction();
				}

				string rightArrow = ">";
				labelRect.x += labelRect.width + 140;
				if(currentPage < PAGE_NUM-1 && GUI.Button(labelRect, rightArrow, "button_overlay"))
				{
						nextPageAction();
				}		
				GUILayout.EndHorizontal();
				
				
				// Each page is three rows of two labels, and each label is capped at half the menu
				// width.
				if (currentPage == 0)
				{
						GUILayout.BeginHorizontal();
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_UNSPOKEN_RUNNER), currAchTextures[ACH_UNSPOKEN_RUNNER]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_GOLDEN_GUN), currAchTextures[ACH_GOLDEN_GUN]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_LIGHTSPEED), currAchTextures[ACH_LIGHTSPEED]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_KILLER_RUN), currAchTextures[ACH_KILLER_RUN]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_LAST_STATION), currAchTextures[ACH_LAST_STATION]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_SILENT_SAGE), currAchTextures[ACH_SILENT_SAGE]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.EndHorizontal();
				}
				else
				{
						GUILayout.BeginHorizontal();
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_GOLDEN_SAGE), currAchTextures[ACH_GOLDEN_SAGE]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_THE_FARMER), currAchTextures[ACH_THE_FARMER]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_RANDOM_MIND), currAchTextures[ACH_RANDOM_MIND]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_LOVEPILLS), currAchTextures[ACH_LOVEPILLS]), "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
						// This blank row keeps page 1 the same height as page 0.
						GUILayout.Label(string.Empty, "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.Label(string.Empty, "trophynames", GUILayout.MaxWidth((menuRect.width)/2));
						GUILayout.EndHorizontal();
				}
				
				// Leaves one button height plus margin above the hint and one button height below
				// it.
				float heightnew = GUI.skin.button.fixedHeight + GUI.skin.button.margin.top;
				GUILayout.Space(heightnew * 1);
				addHint(false, true);
				GUILayout.Space(GUI.skin.button.fixedHeight);
				
				GUILayout.EndArea();
		}
}
