// The scenes, as the Unity editor would have saved them: the objects and components that src looks up, their
// inspector fields and the buttons' targets. Art is a blank placeholder: sprites keep a name, clips a length.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Builds a named scene in code by creating objects by path and caching them in made, so later
	/// calls with the same path reach the same GameObject and components. The helpers put
	/// colliders, text, sprites, buttons and audio on top of that cache. build clears the cache and
	/// runs one scene method, and a path's first obj call decides where it sits.
	/// </summary>
	static Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

	/// <summary>
	/// Clearing first keeps paths from an earlier scene from returning its objects; an unknown name
	/// builds nothing.
	/// </summary>
	public static void build(string scene) {
		made.Clear();
		switch (scene) {
			case "titleScreen": titleScreen(); break;
			case "options": options(); break;
			case "credits": credits(); break;
			case "intro": intro(); break;
			case "characterSelect": characterSelect(); break;
			case "gamescene": gamescene(); break;
			case "tavern": tavern(); break;
			case "graveyard": graveyard(); break;
		}
	}

	// The object at path "a/b/c", made (with its parents) at local x, y when new.
	static GameObject obj(string path, float x = 0, float y = 0) {
		// For "a/b/c": i is 3, the new object is named c and parented under obj("a/b"), which
		// makes a and b at 0,0 if needed; x, y are used only when the path is new, and later calls
		// with other coordinates return the cached object unchanged.
		GameObject go;
		if (made.TryGetValue(path, out go)) return go;
		int i = path.LastIndexOf('/');
		go = new GameObject(path.Substring(i + 1));
		if (i >= 0) go.transform.parent = obj(path.Substring(0, i)).transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		made[path] = go;
		return go;
	}

	static T add<T>(string path) where T : Component {
		// Returns the component already on the object when there is one, so repeated calls on a
		// path share one component instead of stacking several.
		return obj(path).GetComponent<T>() ?? obj(path).AddComponent<T>();
	}

	static tk2dTextMesh text(string path, string value = "") {
		// Calling text again on the same path rewrites the existing mesh's text.
		tk2dTextMesh t = add<tk2dTextMesh>(path);
		t.text = value;
		return t;
	}

	static tk2dSprite sprite(string path, string name) {
		tk2dSprite s = add<tk2dSprite>(path);
		s.SetSprite(name);
		return s;
	}

	// A button: a box to touch and a tk2dUIItem that sends `method` to `target` when clicked.
	static tk2dUIItem button(string path, GameObject target, string method, float w = 1, float h = 0.5f) {
		// The touch box is a 3D BoxCollider with zero depth.
		add<BoxCollider>(path).size = new Vector3(w, h, 0);
		tk2dUIItem b = add<tk2dUIItem>(path);
		b.sendMessageTarget = target;
		b.SendMessageOnClickMethodName = method;
		return b;
	}

	// An audio holder with a placeholder clip, named after the field, in each of its AudioClip fields.
	static T audio<T>(string path, float length = 2) where T : Component {
		T a = add<T>(path);
		// Only public fields are scanned; each AudioClip field gets a clip named after the field,
		// length seconds long (2 by default).
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(a, new AudioClip(f.Name, length));
		return a;
	}

	static GameObject hidden(string path) {
		// Deactivates the object, creating it first if the path is new, then returns it.
		obj(path).SetActive(false);
		return obj(path);
	}

	static void titleScreen() {
		audio<TitleAudio>("audio");
		add<ServerManager>("server");
		text("score/label");
		add<BoxCollider>("score");
		GameObject main = obj("main");
		MainGroupBehaviour m = add<MainGroupBehaviour>("main");
		text("main/buildversion");
		foreach (string l in new[] { "lblStart", "lblTavern", "lblGraveyard" }) text("main/" + l);
		// All main buttons send to the main object, where MainGroupBehaviour sits.
		button("main/btnStart", main, "showSelectMode");
		button("main/btnTavern", main, "showTavern");
		button("main/btnGraveyard", main, "showGrave");
		button("main/btnOptions", main, "showOptions");
		button("main/btnTwitter", main, "openTwitter");
		button("main/btnFacebook", main, "openFacebook");
		button("main/btnSignin", main, "signIn");
		button("main/btnSignout", main, "signOut");
		sprite("main/btnSignin", "btn_signin");
		sprite("main/btnSignout", "btn_signout");
		GameObject confirm = hidden("confirm");
		text("confirm/label", "EXIT?");
		button("confirm/btnYes", main, "exit");
		button("confirm/btnNo", main, "cancelExit");
		m.confirm = confirm.transform;
		m.btnSignIn = obj("main/btnSignin").transform;
		m.btnSignOut = obj("main/btnSignout").transform;

		GameObject mode = hidden("select_mode");
		SelectModeBehaviour s = add<SelectModeBehaviour>("select_mode");
		s.mainGroup = main.transform;
		m.selectGroup = mode.transform;
		foreach (string l in new[] { "lblMode", "lblNormal", "lblAdvanced", "lblBoss" }) text("select_mode/" + l);
		button("select_mode/btnExit", mode, "exit");
		button("select_mode/btnNormal", mode, "startNormal");
		button("select_mode/btnAdvanced", mode, "startAdvanced");
		button("select_mode/btnBoss", mode, "startBossRush");
		add<tk2dSlicedSprite>("select_mode/btnAdvanced/ButtonGraphic");
		add<tk2dSlicedSprite>("select_mode/btnBoss/ButtonGraphic");

		RatePopupManager r = add<RatePopupManager>("rate_popup");
		m.ratePopup = r;
		GameObject step1 = hidden("rate_popup/step1");
		r.step01Popup = add<RatePopupInitialBehaviour>("rate_popup/step1");
		text("rate_popup/step1/label");
		text("rate_popup/step1/btnOk/label");
		button("rate_popup/step1/btnOk", step1, "pressOK");
		GameObject step2 = hidden("rate_popup/step2");
		r.step02Popup = add<RatePopupBehaviour>("rate_popup/step2");
		text("rate_popup/step2/label");
		foreach (string[] b in new[] { new[] { "btnRate", "rateGame" }, new[] { "btnLater", "rateLater" }, new[] { "btnCancel", "rateCancel" } }) {
			text("rate_popup/step2/" + b[0] + "/label");
			button("rate_popup/step2/" + b[0], step2, b[1]);
		}
	}

	static void options() {
		audio<OptionsAudio>("audio");
		GameObject o = obj("options");
		add<ButtonsGroup>("options");
		button("options/btnExit", o, "clickExit");
		foreach (string b in new[] { "Controls", "Credits", "Intro", "Lang", "Level", "Skanlines", "Skin", "Sound" }) {
			text("options/btn" + b + "/label");
			// The Skanlines button sends clickSkanline; every other button sends click plus its
			// name, e.g. clickSound.
			button("options/btn" + b, o, "click" + (b == "Skanlines" ? "Skanline" : b));
		}
		foreach (string l in new[] { "lblControls", "lblLanguage", "lblLevel", "lblSkanlines", "lblSkin", "lblSound" }) text("labels/" + l);
	}

	static void credits() {
		audio<CreditsAudio>("audio");
		add<BackKeyBehaviour>("back_key");
		add<DiagonalMovingBackground>("background");
		sprite("background", "credits_bg");
		for (int i = 0; i < 2; i++) {
			sprite("couatl" + i, "couatl");
			tk2dSpriteAnimator a = add<tk2dSpriteAnimator>("couatl" + i);
			a.Library = new tk2dSpriteAnimation(new tk2dSpriteAnimationClip("idle", 4, 8, tk2dSpriteAnimationClip.WrapMode.Loop));
			add<CouatlCredits>("couatl" + i);
			// World position, not local: couatl0 goes to (-3, 1.5) and couatl1 to (3, 2.5).
			obj("couatl" + i).transform.position = new Vector3(-3 + 6 * i, 1.5f + i, 0);
		}
		sprite("acid", "acid");
		tk2dSpriteAnimator acid = add<tk2dSpriteAnimator>("acid");
		acid.Library = new tk2dSpriteAnimation(new tk2dSpriteAnimationClip("acid_drop", 4, 8, tk2dSpriteAnimationClip.WrapMode.Loop), new tk2dSpriteAnimationClip("acid_puddle", 4, 8, tk2dSpriteAnimationClip.WrapMode.Once));
		add<AcidShotCredits>("acid").playSound = true;
		obj("acid").transform.position = new Vector3(0, 3, 0);
	}

	static void intro() {
		add<BackKeyBehaviour>("back_key");
		add<MovingBackground>("clouds");
		sprite("clouds", "intro_clouds");
		add<BackBehaviour>("back");
		sprite("back/castle", "intro_castle");
		sprite("back/star", "intro_star");
		add<EyesAnimation>("eyes");
		sprite("eyes", "intro_eyes");
		add<tk2dSpriteAnimator>("eyes").Library = new tk2dSpriteAnimation(new tk2dSpriteAnimationClip("blink", 6, 12, tk2dSpriteAnimationClip.WrapMode.Once));
		// add returns the animator from the line above, so this sets that animator's default clip.
		add<tk2dSpriteAnimator>("eyes").defaultClipName = "blink";
	}
}
