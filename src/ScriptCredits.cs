/*
 * Plays the end credits as a series of timed text screens on the loading-screen UI. DoCredits
 * finds the loading screen and its header and body text prototypes, and stores them with the
 * coordinate scale in static fields. It then picks a layout coroutine from location and room. Each
 * layout clones the prototypes through CreateText, fills in localized strings, and staggers
 * fade-ins and fade-outs with fixed waits taken from the shared timing fields. Clones are tagged
 * so DoCredits can destroy them all once the chosen screens finish; the logo screen also loads and
 * removes its own additive scene.
 */
using UnityEngine;
using System.Collections;

public class ScriptCredits : MonoBehaviour
{

	/// <summary>
	/// Static state written by DoCredits and read by every layout coroutine, so DoCredits must fill
	/// it before any layout runs.
	/// </summary>
	static private GameObject loadingScreen;
	static private SpriteText headerAText;
	static private SpriteText bodyAText;
	static private Camera UICamera;
	/// <summary>
	/// Multiplies every layout offset; with a scale of 1 the four-quadrant layout sits at x = ±3, y
	/// = ±2.2.
	/// </summary>
	static private float scale;

	/// <summary>
	/// Shared by all layouts: a header takes 1 + 0.5 = 1.5 s before its bodies start, bodies take 1
	/// + 1 = 2 s before the next step, and the final fade lasts 1 s.
	/// </summary>
	static float headerFadeInTime = 1f;
	static float headerShowTime = .5f;
	static float bodyFadeInTime = 1f;
	static float bodyShowTime = 1f;
	static float fadeOutTime = 1f;

	/// <summary>
	/// Room defaults to 50, which every location except 3 needs; location 3 needs room 1. Locations
	/// 1, 2 and 4 to 10 each select one screen, and location 3 with room 1 plays two screens in
	/// turn. Any other pair plays nothing but still runs the cleanup at the end.
	/// </summary>
	static public IEnumerator DoCredits(int location, int room = 50, float coordscale = 1f) {

		// Only the first object tagged LoadScreen is used; if none exists, the statics keep
		// whatever an earlier call stored.
		GameObject[] loadingScreenObjects = GameObject.FindGameObjectsWithTag("LoadScreen");
		scale = coordscale;

		if (loadingScreenObjects.Length > 0) {
			loadingScreen = loadingScreenObjects[0];
			// Children are matched by exact name; a missing name leaves its static unchanged, and
			// with duplicate names the last one found wins.
			SpriteText[] textObjects = loadingScreen.GetComponentsInChildren<SpriteText>();
			foreach (SpriteText textObject in textObjects) {
				if (textObject.name == "Text_HeaderA") {
					headerAText = textObject;
				}
				else if (textObject.name == "Text_Body") {
					bodyAText = textObject;
				}
			}
			UICamera = loadingScreen.GetComponentInChildren<Camera>();
		}


		if (location == 10 && room == 50) {
			// The static coroutine has no MonoBehaviour of its own, so the layout runs on the
			// header prototype. Yielding the returned Coroutine waits for the whole layout to
			// finish before the checks below.
			yield return headerAText.StartCoroutine(DoCreditsB(
				"credits_title_original_concept",
				"credits_title_production",
				"credits_title_business",
				"credits_title_programming",
				"credits_body_original_concept",
				"credits_body_production",
				"credits_body_business",
				"credits_body_programming"));
		}
		if (location == 9 && room == 50) {
			yield return headerAText.StartCoroutine(
				DoCreditsB(
					"credits_title_design",
					"credits_title_level_design",
					"credits_title_writing",
					"credits_title_additional_writing",
					"credits_body_design",
					"credits_body_level_design",
					"credits_body_writing",
					"credits_body_additional_writing"));
		}
		if (location == 8 && room == 50) {
			yield return headerAText.StartCoroutine(DoCreditsB(
				"credits_title_art_director",
				"credits_title_lead_artist",
				"credits_title_environment_art",
				"credits_title_art",
				"credits_body_art_director",
				"credits_body_lead_artist",
				"credits_body_environment_art",
				"credits_body_art"));
		}
		if (location == 7 && room == 50) {
			yield return headerAText.StartCoroutine(DoCreditsB(
				"credits_title_animation_lead",
				"credits_title_animation",
				"credits_title_additional_art",
				"credits_title_visual_effects",
				"credits_body_animation_lead",
				"credits_body_animation",
				"credits_body_additional_art",
				"credits_body_visual_effects"));
		}
		if (location == 6 && room == 50) {
			yield return headerAText.StartCoroutine(DoCreditsE(
				"credits_title_music",
				"credits_title_sound_effects",
				"credits_title_sid_music",
				"credits_body_music",
				"credits_body_sound_effects",
				"credits_body_sid_music"));
		}
		if (location == 5 && room == 50) {
			yield return headerAText.StartCoroutine(DoCreditsG(
				"credits_title_bug_smashers",
				"credits_body_bug_smashersA",
				"credits_body_bug_smashersB"));
		}
		if (location == 1 && room == 50) {
			yield return headerAText.StartCoroutine(DoCreditsB(
				"credits_title_freelance_journalists",
				"credits_title_marketing",
				"credits_title_trailer",
				"credits_title_additional_marketing",
				"credits_body_freelance_journalists",
				"credits_body_marketing",
				"credits_body_trailer",
				"credits_body_additional_marketing"));
		}
		if (location == 2 && room == 50) {
			yield return headerAText.StartCoroutine(DoCreditsF(
				"credits_title_financial",
				"credits_body_financialA",
				"credits_body_financialB"));
		}
		if (location == 4 && room == 50) {
			yield return headerAText.StartCoroutine(DoCreditsG(
				"credits_title_special_thanks",
				"credits_body_special_thanksA",
				"credits_body_special_thanksB"));
		}
		// This block and the next share the same condition, so location 3 shows the thanks screen
		// and then the closing screen, about 4.5 s each.
		if (location == 3 && room == 1) {
			yield return headerAText.StartCoroutine(DoCreditsD(
				"credits_title_extra_special_thanks",
				"credits_body_extra_special_thanks"));
		}
		if (location == 3 && room == 1) {
			yield return headerAText.StartCoroutine(DoCreditsD(
				"credits_title_the_end",
				"credits_body_the_end"));
		}


		// Removes every clone made by CreateText, along with anything else carrying the Destroy
		// tag, after the selected screens end.
		GameObject[] destroyed = GameObject.FindGameObjectsWithTag("Destroy");
		foreach (GameObject destroyee in destroyed) {
			Destroy(destroyee);
		}		

		yield break;
	}

	/// <summary>
	/// Clones a prototype under the same parent at the given local x and y, keeping the prototype's
	/// local z. The clone starts fully transparent, so it stays hidden until a fade-in starts.
	/// </summary>
	static SpriteText CreateText(float xPos, float yPos, SpriteText prototype) {

		// Both stay 0, so the clone lands exactly at xPos, yPos.
		float scaleX = 0;
		float scaleY = 0;

		Vector3 position = prototype.transform.localPosition;

		SpriteText newText = Instantiate(prototype) as SpriteText;
		Color colorAlpha = newText.color;
		colorAlpha.a = 0;
		newText.SetColor(colorAlpha);

		position.x = xPos+scaleX;
		position.y = yPos+scaleY;

		newText.transform.parent = prototype.transform.parent;
		newText.transform.localPosition = position;
		// The tag lets DoCredits find and destroy every clone in one pass.
		newText.tag = "Destroy";

		return newText;
	}

	/// <summary>
	/// Two columns on the centre line at x = ±2 × scale. The header pair fades in, then the bodies,
	/// then all four fade out: 1.5 + 2 + 1 = 4.5 s.
	/// </summary>
	static IEnumerator DoCreditsA(string strHeader1, string strHeader2, string strBody1, string strBody2){

		SpriteText header1 = CreateText(-2 * scale, 0, headerAText);
		SpriteText header2 = CreateText(2 * scale, 0, headerAText);
		SpriteText body1 = CreateText(-2 * scale, 0, bodyAText);
		SpriteText body2 = CreateText(2 * scale, 0, bodyAText);

		// Texts are set while still transparent, so each one appears already filled.
		header1.Text = ScriptMain.instance.GetString(strHeader1);
		header2.Text = ScriptMain.instance.GetString(strHeader2);
		body1.Text = ScriptMain.instance.GetString(strBody1);
		body2.Text = ScriptMain.instance.GetString(strBody2);

		// Fades run on their own text objects in parallel; only the WaitForSeconds yields order
		// the steps, so shortening a wait lets the next fade overlap the previous one.
		header1.StartCoroutine(ScriptEffect.FadeIn(header1, headerFadeInTime));
		header2.StartCoroutine(ScriptEffect.FadeIn(header2, headerFadeInTime));

		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body1.StartCoroutine(ScriptEffect.FadeIn(body1, bodyFadeInTime));
		body2.StartCoroutine(ScriptEffect.FadeIn(body2, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		header1.StartCoroutine(ScriptEffect.FadeOut(header1, fadeOutTime));
		header2.StartCoroutine(ScriptEffect.FadeOut(header2, fadeOutTime));
		body1.StartCoroutine(ScriptEffect.FadeOut(body1, fadeOutTime));
		body2.StartCoroutine(ScriptEffect.FadeOut(body2, fadeOutTime));

		yield return new WaitForSeconds(fadeOutTime);

		yield break;
	}

	/// <summary>
	/// Four header/body pairs in quadrants: the top row is at y = +2.2 × scale, the bottom at −2.2
	/// × scale, and x = ±3 × scale. The top pair shows header then body, the bottom pair follows
	/// the same way, then all eight fade out together: 1.5 + 2 + 1.5 + 2 + 1 = 8 s.
	/// </summary>
	static IEnumerator DoCreditsB(string strHeader1, string strHeader2, string strHeader3, string strHeader4, string strBody1, string strBody2, string strBody3, string strBody4){

		// Each header is created at the same x and y as its body below.
		SpriteText header1 = CreateText(-3 * scale, 2.2f * scale, headerAText);
		SpriteText header2 = CreateText(3 * scale, 2.2f * scale, headerAText);
		SpriteText header3 = CreateText(-3 * scale, -2.2f * scale, headerAText);
		SpriteText header4 = CreateText(3 * scale, -2.2f * scale, headerAText);
		SpriteText body1 = CreateText(-3 * scale, 2.2f * scale, bodyAText);
		SpriteText body2 = CreateText(3 * scale, 2.2f * scale, bodyAText);
		SpriteText body3 = CreateText(-3 * scale, -2.2f * scale, bodyAText);
		SpriteText body4 = CreateText(3 * scale, -2.2f * scale, bodyAText);


		header1.Text = ScriptMain.instance.GetString(strHeader1);
		header2.Text = ScriptMain.instance.GetString(strHeader2);
		header3.Text = ScriptMain.instance.GetString(strHeader3);
		header4.Text = ScriptMain.instance.GetString(strHeader4);

		body1.Text = ScriptMain.instance.GetString(strBody1);
		body2.Text = ScriptMain.instance.GetString(strBody2);
		body3.Text = ScriptMain.instance.GetString(strBody3);
		body4.Text = ScriptMain.instance.GetString(strBody4);

		header1.StartCoroutine(ScriptEffect.FadeIn(header1, headerFadeInTime));
		header2.StartCoroutine(ScriptEffect.FadeIn(header2, headerFadeInTime));

		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body1.StartCoroutine(ScriptEffect.FadeIn(body1, bodyFadeInTime));
		body2.StartCoroutine(ScriptEffect.FadeIn(body2, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		header3.StartCoroutine(ScriptEffect.FadeIn(header3, headerFadeInTime));
		header4.StartCoroutine(ScriptEffect.FadeIn(header4, headerFadeInTime));

		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body3.StartCoroutine(ScriptEffect.FadeIn(body3, bodyFadeInTime));
		body4.StartCoroutine(ScriptEffect.FadeIn(body4, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		header1.StartCoroutine(ScriptEffect.FadeOut(header1, fadeOutTime));
		header2.StartCoroutine(ScriptEffect.FadeOut(header2, fadeOutTime));
		header3.StartCoroutine(ScriptEffect.FadeOut(header3, fadeOutTime));
		header4.StartCoroutine(ScriptEffect.FadeOut(header4, fadeOutTime));

		body1.StartCoroutine(ScriptEffect.FadeOut(body1, fadeOutTime));
		body2.StartCoroutine(ScriptEffect.FadeOut(body2, fadeOutTime));
		body3.StartCoroutine(ScriptEffect.FadeOut(body3, fadeOutTime));
		body4.StartCoroutine(ScriptEffect.FadeOut(body4, fadeOutTime));

		yield return new WaitForSeconds(fadeOutTime);

		yield break;
	}


	/// <summary>
	/// One centred header with two body pairs that take turns at the same spots. Body1 and body2
	/// fade out fully before body3 and body4 fade in at identical positions, while the header stays
	/// up throughout: 1.5 + 2 + 1 + 2 + 1 = 7.5 s.
	/// </summary>
	static IEnumerator DoCreditsC(string strHeader1, string strBody1, string strBody2, string strBody3, string strBody4){

		SpriteText header1 = CreateText(0, 1 * scale, headerAText);
		SpriteText body1 = CreateText(-3 * scale, 1 * scale, bodyAText);
		SpriteText body2 = CreateText(3 * scale, 1 * scale, bodyAText);
		SpriteText body3 = CreateText(-3 * scale, 1 * scale, bodyAText);
		SpriteText body4 = CreateText(3 * scale, 1 * scale, bodyAText);


		header1.Text = ScriptMain.instance.GetString(strHeader1);
		body1.Text = ScriptMain.instance.GetString(strBody1);
		body2.Text = ScriptMain.instance.GetString(strBody2);
		body3.Text = ScriptMain.instance.GetString(strBody3);
		body4.Text = ScriptMain.instance.GetString(strBody4);

		header1.StartCoroutine(ScriptEffect.FadeIn(header1, headerFadeInTime));

		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body1.StartCoroutine(ScriptEffect.FadeIn(body1, bodyFadeInTime));
		body2.StartCoroutine(ScriptEffect.FadeIn(body2, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		body1.StartCoroutine(ScriptEffect.FadeOut(body1, fadeOutTime));
		body2.StartCoroutine(ScriptEffect.FadeOut(body2, fadeOutTime));

		yield return new WaitForSeconds(fadeOutTime);
		body3.StartCoroutine(ScriptEffect.FadeIn(body3, bodyFadeInTime));
		body4.StartCoroutine(ScriptEffect.FadeIn(body4, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		header1.StartCoroutine(ScriptEffect.FadeOut(header1, fadeOutTime));

		body3.StartCoroutine(ScriptEffect.FadeOut(body3, fadeOutTime));
		body4.StartCoroutine(ScriptEffect.FadeOut(body4, fadeOutTime));

		yield return new WaitForSeconds(fadeOutTime);

		yield break;
	}

	/// <summary>
	/// A single header and body at the parent's origin, lasting 1.5 + 2 + 1 = 4.5 s.
	/// </summary>
	static IEnumerator DoCreditsD(string strHeader1, string strBody1){


		SpriteText header1 = CreateText(0, 0, headerAText);
		SpriteText body1 = CreateText(0, 0, bodyAText);

		header1.Text = ScriptMain.instance.GetString(strHeader1);
		body1.Text = ScriptMain.instance.GetString(strBody1);

		header1.StartCoroutine(ScriptEffect.FadeIn(header1, headerFadeInTime));

		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body1.StartCoroutine(ScriptEffect.FadeIn(body1, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);

		header1.StartCoroutine(ScriptEffect.FadeOut(header1, fadeOutTime));
		body1.StartCoroutine(ScriptEffect.FadeOut(body1, fadeOutTime));

		yield return new WaitForSeconds(fadeOutTime);

		yield break;
	}

	/// <summary>
	/// Two pairs on the top row at x = ±3 × scale, y = 2.5 × scale, and a third pair centred at y =
	/// −2.5 × scale that starts after the top bodies have shown. Total run is 8 s.
	/// </summary>
	static IEnumerator DoCreditsE(string strHeader1, string strHeader2, string strHeader3, string strBody1, string strBody2, string strBody3){

		SpriteText header1 = CreateText(-3 * scale, 2.5f * scale, headerAText);
		SpriteText header2 = CreateText(3 * scale, 2.5f * scale, headerAText);
		SpriteText header3 = CreateText(0, -2.5f * scale, headerAText);
		SpriteText body1 = CreateText(-3 * scale, 2.5f * scale, bodyAText);
		SpriteText body2 = CreateText(3 * scale, 2.5f * scale, bodyAText);
		SpriteText body3 = CreateText(0, -2.5f * scale, bodyAText);

		header1.Text = ScriptMain.instance.GetString(strHeader1);
		header2.Text = ScriptMain.instance.GetString(strHeader2);
		header3.Text = ScriptMain.instance.GetString(strHeader3);
		body1.Text = ScriptMain.instance.GetString(strBody1);
		body2.Text = ScriptMain.instance.GetString(strBody2);
		body3.Text = ScriptMain.instance.GetString(strBody3);

		header1.StartCoroutine(ScriptEffect.FadeIn(header1, headerFadeInTime));
		header2.StartCoroutine(ScriptEffect.FadeIn(header2, headerFadeInTime));

		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body1.StartCoroutine(ScriptEffect.FadeIn(body1, bodyFadeInTime));
		body2.StartCoroutine(ScriptEffect.FadeIn(body2, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		header3.StartCoroutine(ScriptEffect.FadeIn(header3, headerFadeInTime));

		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body3.StartCoroutine(ScriptEffect.FadeIn(body3, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		header1.StartCoroutine(ScriptEffect.FadeOut(header1, fadeOutTime));
		header2.StartCoroutine(ScriptEffect.FadeOut(header2, fadeOutTime));
		header3.StartCoroutine(ScriptEffect.FadeOut(header3, fadeOutTime));

		body1.StartCoroutine(ScriptEffect.FadeOut(body1, fadeOutTime));
		body2.StartCoroutine(ScriptEffect.FadeOut(body2, fadeOutTime));
		body3.StartCoroutine(ScriptEffect.FadeOut(body3, fadeOutTime));

		yield return new WaitForSeconds(fadeOutTime);

		yield break;
	}

	/// <summary>
	/// Same three-text layout as DoCreditsG, plus two logo sprites from an additive scene placed
	/// below the body columns. The scene's root is destroyed after the fade-out.
	/// </summary>
	static IEnumerator DoCreditsF(string strHeader1, string strBody1, string strBody2){
		
		GameObject logos = null;
		PackedSprite spriteLogoFV = null;
		PackedSprite spriteLogoSA = null;

		Color logoStartColor = new Color(1, 1, 1, 0);
		
		// The suffix picks which logo scene variant to load from UIManager.SCREEN_HEIGHT; any
		// height other than the three listed keeps "_4".
		string resolutionString = "_4";
		if (UIManager.SCREEN_HEIGHT == 320) { resolutionString = "_1"; }
		else if (UIManager.SCREEN_HEIGHT == 640) { resolutionString = "_3"; }
		else if (UIManager.SCREEN_HEIGHT == 1536) { resolutionString = "_5"; }
		
		// Yielding the async operation suspends until the scene is loaded, so its tagged root can
		// be searched for right after.
		yield return Application.LoadLevelAdditiveAsync("Logos" + resolutionString);
		// The root is recognised by the AssetManagerUI tag plus the name Logos. If none matches,
		// logos stays null and the screen plays as text only.
		GameObject[] assetManagersUI = GameObject.FindGameObjectsWithTag("AssetManagerUI");

		foreach (GameObject assetManager in assetManagersUI) {
			if (assetManager.name == "Logos") { 
				logos = assetManager; 
				break;
			}
		}

		if (logos) {
			// The root is moved under and onto the loading screen. Each child sprite renders
			// through the loading screen's camera and starts transparent.
			logos.transform.parent = loadingScreen.transform;
			logos.transform.position = loadingScreen.transform.position;
			foreach (Transform child in logos.transform) {
				PackedSprite packedSprite = child.GetComponent<PackedSprite>();
				if (packedSprite) {
					packedSprite.SetCamera(UICamera);
					packedSprite.SetColor(logoStartColor);
					// Only these two names are kept for positioning and fading; any other child
					// sprite stays transparent.
					if (packedSprite.name == "SpriteLogoFV") {
						spriteLogoFV = packedSprite;
					}
					else if (packedSprite.name == "SpriteLogoSA") {
						spriteLogoSA = packedSprite;
					}
				}
			}
		}

		SpriteText header1 = CreateText(0, 1 * scale, headerAText);
		SpriteText body1 = CreateText(-3 * scale, 1 * scale, bodyAText);
		SpriteText body2 = CreateText(3 * scale, 1 * scale, bodyAText);

		// World positions are read after CreateText has set local positions. Each logo goes 2 ×
		// scale world units below its body column.
		Vector3 posFV = body1.transform.position;
		Vector3 posSA = body2.transform.position;
		posFV.y += -2 * scale;
		posSA.y += -2 * scale;

		header1.Text = ScriptMain.instance.GetString(strHeader1);
		body1.Text = ScriptMain.instance.GetString(strBody1);
		body2.Text = ScriptMain.instance.GetString(strBody2);

		// A missing or destroyed component converts to false in Unity, so each logo step is
		// skipped when its sprite was not found.
		if (spriteLogoFV) { spriteLogoFV.transform.position = posFV; }
		if (spriteLogoSA) { spriteLogoSA.transform.position = posSA; }
		
		header1.StartCoroutine(ScriptEffect.FadeIn(header1, headerFadeInTime));
		
		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body1.StartCoroutine(ScriptEffect.FadeIn(body1, bodyFadeInTime));
		body2.StartCoroutine(ScriptEffect.FadeIn(body2, bodyFadeInTime));
		
		// Logos use the body timings, so they appear and vanish together with the two body
		// columns.
		if (spriteLogoFV) { spriteLogoFV.StartCoroutine(ScriptEffect.FadeIn(spriteLogoFV, bodyFadeInTime)); }
		if (spriteLogoSA) { spriteLogoSA.StartCoroutine(ScriptEffect.FadeIn(spriteLogoSA, bodyFadeInTime)); }
		
		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		header1.StartCoroutine(ScriptEffect.FadeOut(header1, fadeOutTime));
		body1.StartCoroutine(ScriptEffect.FadeOut(body1, fadeOutTime));
		body2.StartCoroutine(ScriptEffect.FadeOut(body2, fadeOutTime));
		
		if (spriteLogoFV) { spriteLogoFV.StartCoroutine(ScriptEffect.FadeOut(spriteLogoFV, fadeOutTime)); }
		if (spriteLogoSA) { spriteLogoSA.StartCoroutine(ScriptEffect.FadeOut(spriteLogoSA, fadeOutTime)); }

		yield return new WaitForSeconds(fadeOutTime);

		// Destroying the root removes the loaded logos; the text clones are left for DoCredits'
		// tag cleanup.
		if (logos) {
			Destroy(logos);
		}

		yield break;
	}

	/// <summary>
	/// A centred header at y = scale with two body columns at x = ±3 × scale. The header shows
	/// first, then both bodies, then all fade out: 4.5 s in total.
	/// </summary>
	static IEnumerator DoCreditsG(string strHeader1, string strBody1, string strBody2){

		SpriteText header1 = CreateText(0, 1 * scale, headerAText);
		SpriteText body1 = CreateText(-3 * scale, 1 * scale, bodyAText);
		SpriteText body2 = CreateText(3 * scale, 1 * scale, bodyAText);

		header1.Text = ScriptMain.instance.GetString(strHeader1);
		body1.Text = ScriptMain.instance.GetString(strBody1);
		body2.Text = ScriptMain.instance.GetString(strBody2);

		header1.StartCoroutine(ScriptEffect.FadeIn(header1, headerFadeInTime));

		yield return new WaitForSeconds(headerFadeInTime + headerShowTime);
		body1.StartCoroutine(ScriptEffect.FadeIn(body1, bodyFadeInTime));
		body2.StartCoroutine(ScriptEffect.FadeIn(body2, bodyFadeInTime));

		yield return new WaitForSeconds(bodyFadeInTime + bodyShowTime);
		header1.StartCoroutine(ScriptEffect.FadeOut(header1, fadeOutTime));
		body1.StartCoroutine(ScriptEffect.FadeOut(body1, fadeOutTime));
		body2.StartCoroutine(ScriptEffect.FadeOut(body2, fadeOutTime));

		yield return new WaitForSeconds(fadeOutTime);
		
		yield break;
	}
}
