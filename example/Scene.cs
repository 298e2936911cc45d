// The host's scene: what Unity's scene file would hold. It makes every object that the game's scripts look
// up, with the game's own components (nothing of the game is re-made here), sets their inspector fields and
// the buttons' persistent listeners, and makes the blank art (textures, sprites, fonts, meshes, clips).
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the host's object tree in one call to Build, which makes the non-UI objects and the 3D
/// scene and then hands the components they share to BuildCanvas for the menus. Several steps
/// depend on order: escape and animationSaka must be set before any Esc or Zoom call, and FillTexts
/// must run after a language script's explicit Text fields are set.
/// </summary>
class Scene
{
	// What the host reads for `state`.
	public MenuManager menuManager;
	public EscapeButton escape;
	public AnimationSaka animationSaka;
	public Farbanje farbanje;
	public ApplicationScript app;
	public PopUpInfo popUpInfo;
	public Text moneyText;
	/// <summary>
	/// Indexed like Toes: nails[0] is the Thumb's NokatBase and nails[4] the Pinky's, filled by the
	/// toe loop in Build.
	/// </summary>
	public NokatBase[] nails = new NokatBase[5];

	/// <summary>
	/// The order fixes each toe's index: toe i gets the collider "Leg_Toe_&lt;name&gt;01_R",
	/// nails[i] and the camera place Parser.getCameraVector(i + 1), so Thumb uses 1 and Pinky uses
	/// 5.
	/// </summary>
	static readonly string[] Toes = { "Thumb", "Index", "Middle", "Ring", "Pinky" };
	/// <summary>
	/// Never handed out directly: Aplikacija and ApplicationScript each get their own Clone, so a
	/// change to one array leaves the other and this one as they are.
	/// </summary>
	static readonly string[] Downloads = { "https://play.google.com/store/apps/details?id=com.example.nailsalon",
		"https://play.google.com/store/apps/details?id=com.example.hairsalon" };

	/// <summary>
	/// One instance of each font for the whole scene; Label gives every Text regularFont, and
	/// LanguageManager receives all three to switch between.
	/// </summary>
	Font regularFont = new Font("RegularFont"), fallBackFont = new Font("FallBackFont"), koreanFont = new Font("KoreanFont");
	/// <summary>
	/// The shared 4x4 texture behind every sprite from Sprite(), so each such sprite's rect is 4x4
	/// and `image` reports size=4x4 for any Image that has one.
	/// </summary>
	Texture2D blank = new Texture2D(4, 4);

	// ---------- small helpers ----------

	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		// The components are added at construction, in the order of the array.
		GameObject go = new GameObject(name, components);
		if (parent != null)
		{
			// Setting transform.parent keeps the world pose, so the local position, rotation and
			// scale are reset after it to put the child exactly on its parent's origin with no
			// rotation or scale of its own.
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
		return go;
	}

	/// <summary>
	/// Positions after the reset above; with a null parent the local position is the world
	/// position, as for RhinestonesMesh at (-500, -500, 0).
	/// </summary>
	static GameObject Obj(string name, Transform parent, Vector3 localPosition, params Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.transform.localPosition = localPosition;
		return go;
	}

	// A UI object: its transform is a RectTransform.
	static GameObject UI(string name, Transform parent, params Type[] components)
	{
		// RectTransform goes first in the component list, so it is added before Text, Image or any
		// script that looks for it.
		return Obj(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());
	}

	Text Label(string name, Transform parent, string text = "")
	{
		// Text is empty unless given, and the font is regularFont, which `text` prints as
		// font=RegularFont.
		Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		t.font = regularFont;
		return t;
	}

	// A button: Image + Button, with optional label children (Text objects named as given).
	Button Btn(string name, Transform parent, params string[] labels)
	{
		// Each button gets a fresh sprite named "Button"; labels become direct children, where
		// Child finds them by name.
		GameObject go = UI(name, parent, typeof(Image), typeof(Button));
		go.GetComponent<Image>().sprite = Sprite("Button");
		foreach (string l in labels) Label(l, go.transform);
		return go.GetComponent<Button>();
	}

	// Fills each public Text field of a script that is still empty with a child object named after the field.
	void FillTexts(Component script, Transform parent)
	{
		// Only public instance fields whose type is exactly Text and that are still null are
		// filled, so fields set earlier through Child keep their objects; each new label is named
		// after its field, e.g. a field footer2 gets a child "footer2" under the given parent.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(Text) && f.GetValue(script) == null)
				f.SetValue(script, Label(f.Name, parent));
	}

	/// <summary>
	/// FindChild searches direct children only; a missing name leaves null and the GetComponent
	/// call throws.
	/// </summary>
	static Text Child(Button b, string name) { return b.transform.FindChild(name).GetComponent<Text>(); }

	Sprite Sprite(string name)
	{
		// The rect (0, 0, 4, 4) covers the whole blank texture and the pivot is its centre.
		Sprite s = UnityEngine.Sprite.Create(blank, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	/// <summary>
	/// Fills all w*h pixels with one colour, e.g. 64x64 gives 4096 copies, then Apply commits them
	/// to the texture.
	/// </summary>
	static Texture2D Filled(int w, int h, Color32 c)
	{
		Texture2D t = new Texture2D(w, h);
		t.SetPixels32(Enumerable.Repeat(c, w * h).ToArray());
		t.Apply();
		return t;
	}

	static Material Mat(string name) { return new Material { name = name }; }

	static AnimationClip Clip(string name, float length, string endEvent = null)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		// An event at time = length calls the named function as the clip ends, e.g. the money
		// counter's 0.05-second clip calls EndEvent.
		if (endEvent != null) clip.AddEvent(new AnimationEvent { time = length, functionName = endEvent });
		return clip;
	}

	static Animation Clips(GameObject go, params AnimationClip[] clips)
	{
		// Reuses an Animation already on the object (Copy dugme_i and the money Text are made with
		// one) and only adds one otherwise; each clip is stored under its own name.
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		return a;
	}

	static Animator Controlled(GameObject go, string endMessage)
	{
		// The object must already have an Animator, as MakeMenu and the panels give it; otherwise
		// GetComponent returns null and the next line throws.
		Animator a = go.GetComponent<Animator>();
		// Drives the Animator from the IsOpen parameter with Open and Closed states of 0.5 length;
		// menus pass "ResetObject" as the end message, panels pass null.
		a.runtimeAnimatorController = new RuntimeAnimatorController
		{ parameter = "IsOpen", whenTrue = "Open", whenFalse = "Closed", length = 0.5f, endMessage = endMessage };
		return a;
	}

	// Persistent listeners, as the inspector makes them.
	static void On(Button b, UnityAction call) { UnityEventTools.AddPersistentListener(b.onClick, call); }
	/// <summary>
	/// Each helper stores its argument with the listener, so the value is fixed now, not read at
	/// click time; a button's persistent listeners run in the order they were added, which is why
	/// the order of these calls per button matters.
	/// </summary>
	static void OnStr(Button b, UnityAction<string> call, string arg) { UnityEventTools.AddStringPersistentListener(b.onClick, call, arg); }
	static void OnInt(Button b, UnityAction<int> call, int arg) { UnityEventTools.AddIntPersistentListener(b.onClick, call, arg); }
	static void OnBool(Button b, UnityAction<bool> call, bool arg) { UnityEventTools.AddBoolPersistentListener(b.onClick, call, arg); }
	static void OnObj<T>(Button b, UnityAction<T> call, T arg) where T : UnityEngine.Object { UnityEventTools.AddObjectPersistentListener(b.onClick, call, arg); }

	// The inspector also reaches property setters: EscapeButton.StateToEscape and AnimationSaka.Target.
	void Esc(Button b, string state)
	{
		// Binds the StateToEscape setter of the EscapeButton in escape, so escape must be assigned
		// (it is, early in Build) before any Esc call; Program.Send also matches "set_" plus a
		// name for the same kind of call.
		OnStr(b, (UnityAction<string>)Delegate.CreateDelegate(typeof(UnityAction<string>), escape, "set_StateToEscape"), state);
	}

	void Zoom(Button b, int target)
	{
		// Binds the Target setter of animationSaka, which Build sets before BuildCanvas runs;
		// Zoom(b, 0) sets Target to 0.
		OnInt(b, (UnityAction<int>)Delegate.CreateDelegate(typeof(UnityAction<int>), animationSaka, "set_Target"), target);
	}

	Menu MakeMenu(string name, Transform parent, bool active, params Type[] scripts)
	{
		// Menu, Animator and CanvasGroup come first, then the menu's language or pop-up scripts;
		// SetActive runs after all components exist, and only MainMenu is built active.
		GameObject go = UI(name, parent, new[] { typeof(Menu), typeof(Animator), typeof(CanvasGroup) }.Concat(scripts).ToArray());
		Controlled(go, "ResetObject");
		go.SetActive(active);
		return go.GetComponent<Menu>();
	}

	// ---------- the scene ----------

	public void Build()
	{
		// Objects without a place on screen: the application, ads, languages, sounds, Facebook.
		GameObject aplikacija = Obj("Aplikacija", null, typeof(Aplikacija), typeof(EscapeButton), typeof(GiftLogic));
		// The inspector values of the application script: the store links, then the coin amounts
		// each reward gives.
		Aplikacija apl = aplikacija.GetComponent<Aplikacija>();
		apl.arrDownloadInstall = (string[])Downloads.Clone();
		apl.rateUrlGooglePlay = "https://play.google.com/store/apps/details?id=com.example.toenail3d";
		apl.rateUrlAppStore = "https://itunes.apple.com/app/id000000000";
		apl.videoRewardCoin = 20;
		apl.downlaodCoin = 100;
		apl.logInCoin = 100;
		apl.shareCoin = 50;
		apl.visitPageCoin = 120;
		// The five daily-reward amounts, from 30 for the first day to 300 for the fifth.
		apl.dayly1 = 30; apl.dayly2 = 60; apl.dayly3 = 90; apl.dayly4 = 120; apl.dayly5 = 300;
		// Must be set here, before BuildCanvas, because Esc binds to this instance.
		escape = aplikacija.GetComponent<EscapeButton>();

		ZenvirixCMS cms = Obj("ZenvirixCMS", null, typeof(ZenvirixCMS)).GetComponent<ZenvirixCMS>();

		LanguageManager languageManager = Obj("LanguageManager", null, typeof(LanguageManager)).GetComponent<LanguageManager>();
		languageManager.regularFont = regularFont;
		languageManager.fallBackFont = fallBackFont;
		languageManager.koreanFont = koreanFont;

		GameObject sound = Obj("SoundManager", null, typeof(SoundManager));
		// Five child objects of SoundManager, one AudioSource each, named after the sound.
		foreach (string s in new[] { "SoundClick", "SoundShutter", "SoundBuy", "SoundPopout", "SoundAddMoney" })
			Obj(s, sound.transform, typeof(AudioSource));

		FacebookManager facebook = Obj("FacebookManager", null, typeof(FacebookManager)).GetComponent<FacebookManager>();

		// UiCamera: orthographic, 100 pixels a unit, far from the 3D scene; screen (0,0) is local (-4,-3).
		// Created before Farbanje so that its LateUpdate (sticker and copy commands) runs first.
		GameObject uiCamera = Obj("UiCamera", null, typeof(Camera), typeof(StikerComandHolder), typeof(CopyComandHolder));
		// At x = 100 the UiCamera sits well away from the 3D scene. With orthographicSize 3 the
		// view is 6 units tall, 600 pixels at 100 a unit, so local (-3.2, -2.5) maps to screen
		// (80, 50): x = (-3.2 + 4) * 100, y = (-2.5 + 3) * 100.
		uiCamera.transform.position = new Vector3(100, 0, 0);
		Camera uiCam = uiCamera.GetComponent<Camera>();
		uiCam.orthographic = true;
		uiCam.orthographicSize = 3;
		CopyComandHolder copyHolder = uiCamera.GetComponent<CopyComandHolder>();

		// The sticker commands sit around the holder, which the game moves to the chosen sticker's screen place.
		GameObject stikerComandHolder = Obj("StikerComandHolder", uiCamera.transform, new Vector3(-50, -50, 20), typeof(SpriteRenderer));
		// Rotation, zoom, remove and copy sit at the four corners 1.2 units from the holder; next
		// and prev sit 2.2 units to its right and left.
		var commands = new[] {
			("StikerRotation", new Vector3(-1.2f, 1.2f, 0)), ("StikerZoom", new Vector3(1.2f, 1.2f, 0)),
			("StikerRemove", new Vector3(1.2f, -1.2f, 0)), ("StikerCopy", new Vector3(-1.2f, -1.2f, 0)),
			("StikerNext", new Vector3(2.2f, 0, 0)), ("StikerPrev", new Vector3(-2.2f, 0, 0)) };
		foreach (var (name, place) in commands)
		{
			GameObject c = Obj(name, stikerComandHolder.transform, place, typeof(SpriteRenderer), typeof(BoxCollider));
			c.GetComponent<SpriteRenderer>().sprite = Sprite(name);
			// 0.6 units is 60 pixels square on screen at 100 pixels a unit.
			c.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
		}

		// The copy buttons along the bottom of the screen (y = 50): Copy (and Copy paste just in front of it)
		// at x = 80, Copy dugme_1..5 at x = 240, 340, 440, 540, 640.
		GameObject copyRoot = Obj("CopyHolder", uiCamera.transform, new Vector3(0, 0, 20));
		// sprite38 and sprite39 are single instances; sprite38 is also every Copy dugme_i's
		// sprite.
		Sprite sprite38 = Sprite("Textura Dugmici_38"), sprite39 = Sprite("Textura Dugmici_39");
		// Both sprite holders sit at (-50, -50), off the view.
		Obj("Textura Dugmici_38", copyRoot.transform, new Vector3(-50, -50, 0), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = sprite38;
		Obj("Textura Dugmici_39", copyRoot.transform, new Vector3(-50, -50, 0), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = sprite39;
		GameObject copyButtons = Obj("CopyButtons", copyRoot.transform);
		// Copy paste has the same x and y as Copy, 0.5 nearer the UiCamera.
		foreach (var (name, place) in new[] { ("Copy", new Vector3(-3.2f, -2.5f, 0)), ("Copy paste", new Vector3(-3.2f, -2.5f, -0.5f)) })
		{
			GameObject c = Obj(name, copyButtons.transform, place, typeof(SpriteRenderer), typeof(BoxCollider));
			c.GetComponent<SpriteRenderer>().sprite = Sprite(name);
			c.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
		}
		for (int i = 1; i <= 5; i++)
		{
			// x = -1.6 + (i - 1): i = 1 gives -1.6, screen x (-1.6 + 4) * 100 = 240; i = 5 gives
			// 2.4, screen x 640.
			GameObject c = Obj("Copy dugme_" + i, copyButtons.transform, new Vector3(-1.6f + (i - 1), -2.5f, 0),
				typeof(CopyDugme), typeof(LineRenderer), typeof(Animation), typeof(SpriteRenderer), typeof(BoxCollider));
			c.GetComponent<LineRenderer>().sharedMaterial = Mat("CopyLine");
			c.GetComponent<SpriteRenderer>().sprite = sprite38;
			c.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
			Clips(c, Clip("CopyPaste in", 1f), Clip("Idle copy", 1f));
		}

		// Placed below, after the camera places are known, at the same spot and aim as the
		// SceneCamera.
		GameObject thumbCamera = Obj("ThumbCamera", null, typeof(Camera));

		// The 3D scene. SceneCamera starts at Parser.getCameraVector(0) looking at LookAt; each toe's Mesh sits one
		// unit in front (+z) of its own camera place, so that once chosen its nail is at the screen's middle.
		GameObject room = Obj("Room01", null);
		// The camera place goes on HolderCamera's local position; SceneCamera under it only turns
		// to face LookAt.
		GameObject holderCamera = Obj("HolderCamera", room.transform);
		GameObject sceneCamera = Obj("SceneCamera", holderCamera.transform, typeof(Camera), typeof(AnimationSaka), typeof(Animation));
		animationSaka = sceneCamera.GetComponent<AnimationSaka>();
		// The curve reaches 1 at 0.9 and stays flat until endTime 1.
		animationSaka.endTime = 1f;
		animationSaka.smoothing = 0.5f;
		animationSaka.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.9f, 1), new Keyframe(1, 1));
		Camera sceneCam = sceneCamera.GetComponent<Camera>();

		GameObject lookAt = Obj("LookAt", null);

		// Parked at (-500, -500); holds one MeshFilter object per distinct "mesh" attribute of the
		// CIRKONI elements in Resources XML/Shop. Elements without the attribute give null and are
		// skipped, and Distinct makes each name once.
		GameObject rhinestonesMesh = Obj("RhinestonesMesh", null, new Vector3(-500, -500, 0));
		XElement shop = XElement.Parse(((TextAsset)Resources.Load("XML/Shop")).text);
		foreach (string mesh in shop.Descendants("CIRKONI").Select(e => (string)e.Attribute("mesh")).Where(m => m != null).Distinct())
			Obj(mesh, rhinestonesMesh.transform, typeof(MeshFilter)).GetComponent<MeshFilter>().mesh = new Mesh { name = mesh };

		GameObject foot = Obj("Foot02", null, typeof(SakaBase));
		SakaBase sakaBase = foot.GetComponent<SakaBase>();
		GameObject footMesh = Obj("Mesh", foot.transform, new Vector3(0, 1.8f, -5.0f), typeof(MeshRenderer));
		footMesh.GetComponent<MeshRenderer>().sharedMaterial = Mat("Koza");
		GameObject[] toeColliders = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Toe colliders are on layer 12, with a 0.15-unit box each.
			GameObject toe1 = Obj("Leg_Toe_" + Toes[i] + "01_R", foot.transform, typeof(BoxCollider));
			toe1.layer = 12;
			toe1.GetComponent<BoxCollider>().size = new Vector3(0.15f, 0.15f, 0.15f);
			toeColliders[i] = toe1;
			// The chain per toe is Leg_Toe_<name>01_R / Leg_Toe_<name>02_R / Mesh, and the
			// NokatBase on Mesh is what nails[i] holds.
			GameObject toe2 = Obj("Leg_Toe_" + Toes[i] + "02_R", toe1.transform);
			GameObject mesh = Obj("Mesh", toe2.transform, typeof(MeshRenderer), typeof(NokatBase));
			mesh.GetComponent<MeshRenderer>().sharedMaterial = Mat("Nokat");
			nails[i] = mesh.GetComponent<NokatBase>();
			GameObject shapes = Obj("NailShapes", mesh.transform);
			// Three shape objects per nail, with only Almond starting active.
			foreach (string shape in new[] { "Almond", "Square", "Round" })
			{
				GameObject s = Obj(shape, shapes.transform, typeof(MeshFilter), typeof(MeshRenderer));
				s.GetComponent<MeshRenderer>().sharedMaterial = Mat("Oblik");
				s.SetActive(shape == "Almond");
			}
			GameObject nail = Obj("Nail", mesh.transform, typeof(MeshRenderer), typeof(MeshCollider));
			// The Nail is on layer 8 and the NailSurface on layer 9, both flattened to 0.2 x 0.2 x
			// 0.01; stickers and rhinestones use layer 10.
			nail.layer = 8;
			nail.transform.localScale = new Vector3(0.2f, 0.2f, 0.01f);
			nail.GetComponent<MeshRenderer>().sharedMaterial = Mat("NailPicking");
			GameObject surface = Obj("NailSurface", mesh.transform, typeof(BoxCollider));
			surface.layer = 9;
			surface.transform.localScale = new Vector3(0.2f, 0.2f, 0.01f);
			// Empty holders under each nail's Mesh.
			Obj("StikerHolder", mesh.transform);
			Obj("CirkonHolder", mesh.transform);
			Obj("holderNew", mesh.transform);
		}
		Vector3 sum = Vector3.zero;
		for (int i = 0; i < 5; i++)
		{
			// Toe i goes one unit along +z from its camera place getCameraVector(i + 1), e.g. the
			// Thumb from place 1; its children move with it, so the nail follows.
			toeColliders[i].transform.position = Parser.getCameraVector(i + 1) + new Vector3(0, 0, 1);
			sum = sum + toeColliders[i].transform.position;
		}
		// The loop above left it at 5.
		Parser.lastPrstPresed = 1;     // getCameraVector(1..5) remembers the toe; the game starts with 1
		StikerManager.currentNail = null;
		// LookAt is the mean of the five toe positions, the point both cameras face from place 0.
		lookAt.transform.position = sum / 5f;
		holderCamera.transform.localPosition = Parser.getCameraVector(0);
		sceneCamera.transform.LookAt(lookAt.transform.position);
		thumbCamera.transform.position = Parser.getCameraVector(0);
		thumbCamera.transform.LookAt(lookAt.transform.position);

		// The sticker and rhinestone templates (StikerManager.Start moves the sticker 500 to the left).
		GameObject stiker = Obj("Stiker", null, new Vector3(0, -20, 0), typeof(Stiker), typeof(LastRotation), typeof(BoxCollider), typeof(MeshFilter), typeof(MeshRenderer));
		stiker.layer = 10;
		stiker.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
		stiker.GetComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
		stiker.GetComponent<MeshRenderer>().sharedMaterial = Mat("Stikeri");
		GameObject cirkon = Obj("Rhinestone", null, new Vector3(-500, -20, 0), typeof(Cirkon), typeof(LastRotation), typeof(BoxCollider), typeof(MeshFilter), typeof(MeshRenderer));
		cirkon.layer = 10;
		cirkon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		cirkon.GetComponent<MeshRenderer>().sharedMaterial = Mat("Cirkon");

		// Painting, patterns, stickers.
		GameObject farbanjeGo = Obj("Farbanje", null, typeof(Farbanje), typeof(FarbanjeManager), typeof(StikerManager), typeof(Stikerovanje));
		farbanje = farbanjeGo.GetComponent<Farbanje>();
		// An opaque black 64x64 brush; the paint texture is 512x512 and the glitter mask 256x256,
		// both ARGB32 without mipmaps.
		farbanje.teksturaCetkice = Filled(64, 64, new Color32(0, 0, 0, 255));
		farbanje.teksturaFarbe = new Texture2D(512, 512, TextureFormat.ARGB32, false);
		farbanje.teksturaFarbeMaskaSljokice = new Texture2D(256, 256, TextureFormat.ARGB32, false);
		farbanje.kamera = sceneCam;
		farbanje.intenzitetAlfe = 255;
		farbanje.poludimenzija = 40;
		farbanje.bojaAlfe = new Color32(255, 255, 255, 255);
		farbanje.scaleTex = 2;
		FarbanjeManager farbanjeManager = farbanjeGo.GetComponent<FarbanjeManager>();
		// A 1024x1024 all-white pattern texture.
		farbanjeManager.texPatern = Filled(1024, 1024, new Color32(255, 255, 255, 255));
		StikerManager stikerManager = farbanjeGo.GetComponent<StikerManager>();
		stikerManager.stiker = stiker;
		stikerManager.cirkon = cirkon;
		stikerManager.animationSaka = animationSaka;
		Stikerovanje stikerovanje = farbanjeGo.GetComponent<Stikerovanje>();
		stikerovanje.kamera = sceneCam;
		stikerovanje.stikerComandHolder = stikerComandHolder;

		// The FPS counter's GUIText uses regularFont, so `text FPS` prints font=RegularFont with a
		// color= part.
		GameObject fps = Obj("FPS", null, typeof(GUIText), typeof(HUDFPS));
		fps.GetComponent<GUIText>().font = regularFont;

		// Passes the components that the menus' listeners and fields point at; BuildCanvas runs
		// after all of them exist.
		BuildCanvas(uiCamera, copyHolder, sakaBase, farbanjeManager, stikerManager, facebook, cms, languageManager);
	}

	void BuildCanvas(GameObject uiCamera, CopyComandHolder copyHolder, SakaBase sakaBase, FarbanjeManager farbanjeManager,
		StikerManager stikerManager, FacebookManager facebook, ZenvirixCMS cms, LanguageManager languageManager)
	{
		// One canvas object carries the menu manager and four scripts for the whole UI.
		GameObject canvas = UI("UiCanvasMainMenu", null, typeof(MenuManager), typeof(ApplicationScript), typeof(AplicationOption), typeof(DailyRewards), typeof(HelpScript));
		menuManager = canvas.GetComponent<MenuManager>();
		app = canvas.GetComponent<ApplicationScript>();
		AplicationOption option = canvas.GetComponent<AplicationOption>();
		DailyRewards daily = canvas.GetComponent<DailyRewards>();
		MenuManager mm = menuManager;
		Transform root = canvas.transform;

		GameObject background = UI("MenuBackground", root, typeof(Image));
		GameObject holderMoney = UI("HolderMoney", root, typeof(Image));
		GameObject imageAndroid = UI("ImageAndroid", holderMoney.transform, typeof(Image));
		// The money Text is named "Text", a name many labels share, so a name path such as
		// ImageAndroid/Text picks it out.
		GameObject money = UI("Text", imageAndroid.transform, typeof(Text), typeof(MoneyText), typeof(Animation));
		moneyText = money.GetComponent<Text>();
		moneyText.font = regularFont;
		Clips(money, Clip("Kinta odbrojava", 0.05f, "EndEvent"));
		Button btnInApp = Btn("BtnInApp", holderMoney.transform);
		GameObject appLogo = UI("AppLogo", root, typeof(Image));
		GameObject loadingGear = UI("FacebookLoadingGear", root, typeof(Image), typeof(Animation));
		Clips(loadingGear, Clip("Loading0-360", 1f));

		// Eleven menus, all children of the canvas; only MainMenu starts active, and PopUpInfo and
		// PopUpYesNo also carry their own scripts.
		Menu mainMenu = MakeMenu("MainMenu", root, true, typeof(Language_MainMenu));
		Menu buildMode1 = MakeMenu("BuildMode1", root, false, typeof(Language_BuildMode1));
		Menu buildMode2 = MakeMenu("BuildMode2", root, false, typeof(Language_BuildMode2));
		Menu buildMode4 = MakeMenu("BuildMode4", root, false, typeof(Language_BuildMode4));
		Menu load = MakeMenu("Load", root, false, typeof(Language_Load));
		Menu options = MakeMenu("Options", root, false, typeof(Language_Options));
		Menu inApp = MakeMenu("InApp", root, false, typeof(Language_InApp));
		Menu dailyAwards = MakeMenu("DailyAwards", root, false, typeof(Language_DailyReward));
		Menu popUpInfoMenu = MakeMenu("PopUpInfo", root, false, typeof(PopUpInfo), typeof(Language_PopUpAlert));
		Menu popUpYesNoMenu = MakeMenu("PopUpYesNo", root, false, typeof(PopUpYesNo), typeof(Language_PopUpTemplate));
		Menu popUpShare = MakeMenu("PopUpShare", root, false, typeof(Language_PopUpShare));
		Animator yesNoAnimator = popUpYesNoMenu.GetComponent<Animator>();
		Animator shareAnimator = popUpShare.GetComponent<Animator>();
		popUpInfo = popUpInfoMenu.GetComponent<PopUpInfo>();
		PopUpYesNo popUpYesNo = popUpYesNoMenu.GetComponent<PopUpYesNo>();

		// One click shows the InApp menu, then sets the escape state to "inApp".
		OnObj(btnInApp, mm.ShowMenu, inApp);
		Esc(btnInApp, "inApp");

		// MainMenu
		var lMain = mainMenu.GetComponent<Language_MainMenu>();
		Button btnNewDesign = Btn("BtnNewDesign", mainMenu.transform, "newDesign");
		Button btnLoad = Btn("BtnLoad", mainMenu.transform, "load");
		Button btnOptions = Btn("BtnOptions", mainMenu.transform, "options");
		lMain.newDesign = Child(btnNewDesign, "newDesign");
		lMain.load = Child(btnLoad, "load");
		lMain.options = Child(btnOptions, "options");
		// Order of the click: show BuildMode1, ResetAll, ShowStartFoot(true), then the escape
		// state "chooseColor".
		OnObj(btnNewDesign, mm.ShowMenu, buildMode1);
		On(btnNewDesign, sakaBase.ResetAll);
		OnBool(btnNewDesign, sakaBase.ShowStartFoot, true);
		Esc(btnNewDesign, "chooseColor");
		OnObj(btnOptions, mm.ShowMenu, options);
		Esc(btnOptions, "options");

		// BuildMode1: skin colours, next, back
		var lB1 = buildMode1.GetComponent<Language_BuildMode1>();
		FillTexts(lB1, buildMode1.transform);
		// The index is stored per listener: BtnSkin0 calls SetBojaKoze(0) and BtnSkin2 calls
		// SetBojaKoze(2).
		for (int i = 0; i < 4; i++) OnInt(Btn("BtnSkin" + i, buildMode1.transform), sakaBase.SetBojaKoze, i);
		Button btnNext1 = Btn("BtnNext1", buildMode1.transform);
		OnObj(btnNext1, mm.ShowMenu, buildMode2);
		On(btnNext1, app.ResetEditCommand);
		Esc(btnNext1, "editDesign");
		Button btnBack1 = Btn("BtnBack1", buildMode1.transform);
		OnObj(btnBack1, mm.ShowMenu, mainMenu);
		Esc(btnBack1, "exit");

		// BuildMode2: categories, scroll, place, undo, reset, zoom out, next, back
		var lB2 = buildMode2.GetComponent<Language_BuildMode2>();
		Transform b2 = buildMode2.transform;
		GameObject scrollView = UI("ScrollView", b2, typeof(ScrollRect));
		Scrollbar scrollbar = UI("ScrollBar", scrollView.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
		// Size 1 and value 1 leave the bar full and at its top, the same as for the Load list
		// below.
		scrollbar.size = 1;
		scrollbar.value = 1;
		scrollView.GetComponent<ScrollRect>().verticalScrollbar = scrollbar;
		GameObject content = UI("ScrollContent", scrollView.transform, typeof(Scroll), typeof(ScrollManager));
		ScrollManager scrollManager = content.GetComponent<ScrollManager>();
		// Seven thumbnails, BrushThumb_0 to BrushThumb_6.
		scrollManager.lisSpriteBrushThumb = Enumerable.Range(0, 7).Select(i => Sprite("BrushThumb_" + i)).ToList();
		lB2.scroll = content;
		// The template entry, with a Cena child (Image, Animator, Image, Text) and a Glitter
		// image.
		Button proto = Btn("ButtonEmpty", content.transform);
		GameObject cena = UI("Cena", proto.transform, typeof(Image), typeof(Animator));
		UI("Image", cena.transform, typeof(Image));
		Label("Text", cena.transform);
		UI("Glitter", proto.transform, typeof(Image));
		for (int i = 0; i < 4; i++) OnObj(proto, mm.PlayStopSingleAnimaton, cena.GetComponent<Animator>());

		// Five parallel arrays read by the same index: i = 3 gives the button ModulsRhinestone,
		// the image "Rhinostone", the panel "PanelRhinostone", the category CIRKONI and the label
		// changeRhinestone.
		string[] moduls = { "ModulsBrush", "ModulsColor", "ModulsPatern", "ModulsRhinestone", "ModulsSticker" };
		string[] inner = { "Brush", "Color", "Patern", "Rhinostone", "Sticker" };
		string[] categories = { "BRUSH", "LAKOVI", "PATERNS", "CIRKONI", "STICKERS" };
		string[] changeTexts = { "changeBrush", "changeColor", "changePatern", "changeRhinestone", "changeStiker" };
		GameObject[] modul = new GameObject[5];
		Animator[] panels = new Animator[5];
		for (int i = 0; i < 5; i++)
		{
			Button b = Btn(moduls[i], b2, changeTexts[i]);
			modul[i] = b.gameObject;
			// Each category button gets an "Image" child with a 0.5-second CategorySelected clip,
			// and its panel gets the IsOpen controller without an end message.
			GameObject frame = UI("Image", b.transform, typeof(Image));
			Clips(frame, Clip("CategorySelected", 0.5f));
			UI(inner[i], b.transform, typeof(Image));
			GameObject panel = UI("Panel" + inner[i], b2, typeof(Animator));
			panels[i] = Controlled(panel, null);
			// A click sets the chosen-category flag with the button itself, opens the scroll for
			// its category, then plays its panel's open animation.
			OnObj(b, app.SetChosenCategoryFlag, b.gameObject);
			OnStr(b, scrollManager.OpenScroll, categories[i]);
			OnObj(b, mm.PlayOpenAnimation, panels[i]);
		}
		// The place buttons sit inside the pattern, rhinestone and sticker panels (indices 2, 3
		// and 4).
		Button btnPlacePatern = Btn("BtnPlacePatern", panels[2].transform, "placePatern");
		On(btnPlacePatern, farbanjeManager.SetPatern);
		Button btnPlaceRhinestone = Btn("BtnPlaceRhinestone", panels[3].transform, "placeRhinestone");
		On(btnPlaceRhinestone, stikerManager.AddCirkon);
		Button btnPlaceSticker = Btn("BtnPlaceSticker", panels[4].transform, "placeStiker");
		On(btnPlaceSticker, stikerManager.AddStickere);
		GameObject imgGlitter = UI("ImgGlitter", b2, typeof(Image));
		Button btnUndo = Btn("BtnUndo", b2, "undo");
		On(btnUndo, farbanje.UndoAction);
		Button btnReset = Btn("BtnReset", b2, "Text");
		OnObj(btnReset, mm.PlayOpenAnimation, yesNoAnimator);
		OnStr(btnReset, popUpYesNo.SetPopUp, "resetDesignNail");
		OnStr(btnReset, popUpYesNo.SetPopUp, "resetDesignNailAll");
		Esc(btnReset, "popUpTemplate");
		Button btnZoomOut = Btn("BtnZoomOut", b2, "zoom");
		// Target 0 is also set by BtnNext2 and BtnBack2.
		Zoom(btnZoomOut, 0);
		Button btnNext2 = Btn("BtnNext2", b2);
		OnObj(btnNext2, mm.ShowMenu, buildMode4);
		Zoom(btnNext2, 0);
		Esc(btnNext2, "saveShare");
		Button btnBack2 = Btn("BtnBack2", b2);
		// BtnBack2 hides the copy commands first, then shows BuildMode1, sets Target 0 and the
		// escape state.
		On(btnBack2, copyHolder.HideHolderComandCopy);
		OnObj(btnBack2, mm.ShowMenu, buildMode1);
		Zoom(btnBack2, 0);
		Esc(btnBack2, "chooseColor");
		lB2.changeBrush = Child(modul[0].GetComponent<Button>(), "changeBrush");
		lB2.changeColor = Child(modul[1].GetComponent<Button>(), "changeColor");
		lB2.changePatern = Child(modul[2].GetComponent<Button>(), "changePatern");
		lB2.changeRhinestone = Child(modul[3].GetComponent<Button>(), "changeRhinestone");
		lB2.changeStiker = Child(modul[4].GetComponent<Button>(), "changeStiker");
		lB2.placePatern = Child(btnPlacePatern, "placePatern");
		lB2.placeRhinestone = Child(btnPlaceRhinestone, "placeRhinestone");
		lB2.placeStiker = Child(btnPlaceSticker, "placeStiker");
		lB2.undo = Child(btnUndo, "undo");
		lB2.zoom = Child(btnZoomOut, "zoom");
		// Runs after the explicit assignments above so that it only adds the fields still empty.
		FillTexts(lB2, b2);     // footer2, copy

		// ApplicationScript's references to the five category buttons (same order as the arrays
		// above), the panels' animators and the managers.
		app.modulBrush = modul[0];
		app.modulColorLak = modul[1];
		app.modulPatern = modul[2];
		app.modulRhinostone = modul[3];
		app.modulSticker = modul[4];
		app.imgGlitter = imgGlitter;
		app.arrAnimatorCategory = panels;
		app.undoButton = btnUndo.gameObject;
		app.resetButton = btnReset.gameObject;
		app.farbanjeManager = farbanjeManager;
		app.scrollManager = scrollManager;
		app.stikerManager = stikerManager;

		// BuildMode4: save, share to three networks, main menu, back
		var lB4 = buildMode4.GetComponent<Language_BuildMode4>();
		Transform b4 = buildMode4.transform;
		Button btnSave = Btn("BtnSave", b4, "save");
		On(btnSave, sakaBase.SaveDesignFunc);
		Button btnMainMenu = Btn("BtnMainMenu", b4, "mainMenu");
		OnObj(btnMainMenu, mm.ShowMenu, mainMenu);
		Esc(btnMainMenu, "exit");
		Button btnBack4 = Btn("BtnBack4", b4);
		OnObj(btnBack4, mm.ShowMenu, buildMode2);
		Esc(btnBack4, "editDesign");
		GameObject imageShare = UI("ImageShare", popUpShare.transform, typeof(Image));
		InputField inputShare = UI("InputShare", popUpShare.transform, typeof(InputField)).GetComponent<InputField>();
		// Per network: the button name, its label name and the string passed to ShareTo; each
		// button also sets the share picture, opens PopUpShare and sets the escape state "share".
		foreach (var (name, text, fun) in new[] { ("BtnShareTwitter", "shareTwitter", "ShareToTwitter"),
			("BtnShareFacebook", "shareFacebook", "ShareToFacebook"), ("BtnShareInstagram", "shareInstagram", "ShareToInstagram") })
		{
			Button b = Btn(name, b4, text);
			OnStr(b, sakaBase.ShareTo, fun);
			OnObj(b, sakaBase.SetShareDesign, imageShare.GetComponent<Image>());
			OnObj(b, mm.PlayOpenAnimation, shareAnimator);
			Esc(b, "share");
		}
		lB4.save = Child(btnSave, "save");
		lB4.mainMenu = Child(btnMainMenu, "mainMenu");
		// The share buttons are loop locals, so their labels are reached through the BuildMode4
		// transform.
		lB4.shareTwitter = b4.FindChild("BtnShareTwitter").FindChild("shareTwitter").GetComponent<Text>();
		lB4.shareFacebook = b4.FindChild("BtnShareFacebook").FindChild("shareFacebook").GetComponent<Text>();
		lB4.shareInstagram = b4.FindChild("BtnShareInstagram").FindChild("shareInstagram").GetComponent<Text>();
		FillTexts(lB4, b4);     // share, footer4

		// PopUpShare: the picture, the text, post and close
		var lShare = popUpShare.GetComponent<Language_PopUpShare>();
		Button btnSharePost = Btn("BtnSharePost", popUpShare.transform, "btnShare");
		// The parameterless ShareTo overload, unlike the string one used by the three network
		// buttons.
		On(btnSharePost, sakaBase.ShareTo);
		OnObj(btnSharePost, mm.PlayStopAnimation, shareAnimator);
		Esc(btnSharePost, "saveShare");
		Button btnShareClose = Btn("BtnShareClose", popUpShare.transform, "btnClose");
		OnObj(btnShareClose, mm.PlayStopAnimation, shareAnimator);
		Esc(btnShareClose, "saveShare");
		lShare.btnShare = Child(btnSharePost, "btnShare");
		lShare.btnClose = Child(btnShareClose, "btnClose");
		FillTexts(lShare, popUpShare.transform);     // shareText
		// SakaBase gets the share picture, the share text field and the app logo.
		sakaBase.uiImgShare = imageShare.GetComponent<Image>();
		sakaBase.inputShareText = inputShare;
		sakaBase.appLogo = appLogo;

		// Load: the saved designs' scroll and exit
		var lLoad = load.GetComponent<Language_Load>();
		Button btnLoadExit = Btn("BtnLoadExit", load.transform, "exit");
		OnObj(btnLoadExit, mm.ShowMenu, mainMenu);
		Esc(btnLoadExit, "exit");
		lLoad.exit = Child(btnLoadExit, "exit");
		GameObject loadView = UI("LoadScrollView", load.transform, typeof(ScrollRect));
		Scrollbar loadBar = UI("LoadScrollBar", loadView.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
		loadBar.size = 1;
		loadBar.value = 1;
		loadView.GetComponent<ScrollRect>().verticalScrollbar = loadBar;
		GameObject loadContent = UI("LoadContent", loadView.transform, typeof(ScrollLoad));
		lLoad.scroll = loadContent;
		// The template row of the Load list, with Load and Delete buttons, a loading gear, a text
		// and a masked thumbnail.
		GameObject loadProto = UI("ButtonEmpty", loadContent.transform, typeof(Image));
		Button protoLoad = Btn("Load", loadProto.transform, "Text");
		OnObj(protoLoad, mm.ShowMenu, buildMode2);
		On(protoLoad, app.ResetEditCommand);
		Esc(protoLoad, "editDesign");
		Button protoDelete = Btn("Delete", loadProto.transform, "Text");
		OnObj(protoDelete, mm.PlayOpenAnimation, yesNoAnimator);
		OnStr(protoDelete, popUpYesNo.SetPopUp, "deleteSave");
		Esc(protoDelete, "popUpTemplate");
		Clips(UI("LoadingGear", loadProto.transform, typeof(Image), typeof(Animation)), Clip("Loading0-360", 1f));
		Label("Text", UI("Image", loadProto.transform, typeof(Image)).transform);
		UI("ThumbLoad", UI("ThumbMask", loadProto.transform, typeof(Image)).transform, typeof(Image));
		// BtnLoad was made with MainMenu, but its listeners are added only here, once the Load
		// menu and its content exist.
		OnObj(btnLoad, mm.ShowMenu, load);
		On(btnLoad, loadContent.GetComponent<ScrollLoad>().OpenScroll);
		Esc(btnLoad, "loadMenu");

		// Options: sound, languages, log in/out, rate, in-app offers, back
		var lOpt = options.GetComponent<Language_Options>();
		Transform o = options.transform;
		Button btnSound = Btn("BtnSound", o, "Text");
		UI("Image", btnSound.transform, typeof(Image));
		On(btnSound, option.SetSound);
		Button btnLanguage = Btn("BtnLanguage", o, "languages");
		UI("Image", btnLanguage.transform, typeof(Image));
		// The language panel opens through the IsOpen controller; each flag button is named by its
		// suffix ("_eng", "_srb") and passes its own GameObject to SetLanguage.
		GameObject languagePanel = UI("LanguagePanel", o, typeof(Animator));
		OnObj(btnLanguage, mm.PlayOpenSingleAnimaton, Controlled(languagePanel, null));
		foreach (string lang in new[] { "_eng", "_srb" })
		{
			Button b = Btn(lang, languagePanel.transform);
			b.GetComponent<Image>().sprite = Sprite("Flag" + lang);
			OnObj(b, option.SetLanguage, b.gameObject);
		}
		GameObject androidSet = UI("AndroidSet", o);
		Button btnLog = Btn("FacebookLoginButton", androidSet.transform, "log", "logInFlag");
		On(btnLog, facebook.UserLogin);
		// Both listeners sit on one button and run in the order added, UserLogin first.
		On(btnLog, facebook.UserLogOut);
		Button btnRate = Btn("BtnRate", androidSet.transform, "rate");
		On(btnRate, option.RateApp);
		GameObject iosSet = UI("IosSet", o);
		Button btnLogIos = Btn("BtnLogIos", iosSet.transform, "logiOS");
		On(btnLogIos, facebook.UserLogin);
		Button btnRateIos = Btn("BtnRateIos", iosSet.transform, "rateiOS");
		On(btnRateIos, option.RateApp);
		GameObject androidInApp = UI("AndroidInApp", o);
		Button btnUnlockAll = Btn("BtnUnlockAll", androidInApp.transform, "unlockAll");
		OnStr(btnUnlockAll, facebook.BuyInApp, "large");
		Button btnRemoveAds = Btn("BtnRemoveAds", androidInApp.transform, "removeAds");
		OnStr(btnRemoveAds, facebook.BuyInApp, "medium");
		Button btnRestore = Btn("BtnRestore", androidInApp.transform, "restore");
		GameObject iosInApp = UI("IosInApp", o);
		Button btnOptionsBack = Btn("BtnOptionsBack", o, "back");
		// ShowLastMenu runs before SetBackStateEscape, the same order as BtnInAppClose.
		On(btnOptionsBack, mm.ShowLastMenu);
		On(btnOptionsBack, escape.SetBackStateEscape);
		lOpt.languages = Child(btnLanguage, "languages");
		lOpt.rate = Child(btnRate, "rate");
		lOpt.log = Child(btnLog, "log");
		lOpt.logInFlag = Child(btnLog, "logInFlag");
		lOpt.back = Child(btnOptionsBack, "back");
		lOpt.logiOS = Child(btnLogIos, "logiOS");
		lOpt.rateiOS = Child(btnRateIos, "rateiOS");
		lOpt.unlockAll = Child(btnUnlockAll, "unlockAll");
		lOpt.restore = Child(btnRestore, "restore");
		lOpt.removeAds = Child(btnRemoveAds, "removeAds");
		lOpt.btnLog = btnLog;
		option.soundButton = btnSound.gameObject;
		option.languageButton = btnLanguage.gameObject;
		option.androidSet = androidSet;
		option.iosSet = iosSet;
		option.androidInApp = androidInApp;
		option.iosInApp = iosInApp;
		option.backButton = btnOptionsBack.gameObject;
		option.sprtSoundOn = Sprite("SoundOn");
		option.sprtSoundOff = Sprite("SoundOff");

		// InApp: coins for a video, a download, logging in, sharing, visiting the page
		var lInApp = inApp.GetComponent<Language_InApp>();
		Transform ia = inApp.transform;
		Button btnWatchVideo = Btn("BtnWatchVideo", ia, "watchVideo", "watchVideoFlag");
		On(btnWatchVideo, app.PlayVideoV4VC);
		Button btnDownloadInstall = Btn("BtnDownloadInstall", ia, "downloadInstall", "downlaodFlag");
		On(btnDownloadInstall, app.DownloadInstall);
		Button btnLogInApp = Btn("BtnLogInApp", ia, "logIn", "logInFlag");
		On(btnLogInApp, facebook.UserLogin);
		Button btnShareInApp = Btn("BtnShareInApp", ia, "shareInApp", "shareFlag");
		On(btnShareInApp, facebook.ShareTextPost);
		Button btnVisitPage = Btn("BtnVisitPage", ia, "visitPage", "visitPageFlag");
		On(btnVisitPage, facebook.OpenPage);
		Button btnInAppClose = Btn("BtnInAppClose", ia);
		On(btnInAppClose, mm.ShowLastMenu);
		On(btnInAppClose, escape.SetBackStateEscape);
		// Each child label whose name matches a public field of Language_InApp is assigned to that
		// field; names without a field are skipped, so the label names must match the field
		// spellings exactly.
		foreach (Button b in new[] { btnWatchVideo, btnDownloadInstall, btnLogInApp, btnShareInApp, btnVisitPage })
			foreach (Transform t in b.transform)
			{
				FieldInfo f = typeof(Language_InApp).GetField(t.name);
				if (f != null) f.SetValue(lInApp, t.GetComponent<Text>());
			}
		app.downloadInstall = btnDownloadInstall.gameObject;
		// A second clone, separate from the one Aplikacija holds.
		app.arrDownloadInstall = (string[])Downloads.Clone();

		// DailyAwards: Background/MenuHolder/MenuGrid/DownloadButton_<1-5>/Claim
		var lDaily = dailyAwards.GetComponent<Language_DailyReward>();
		Transform grid = UI("MenuGrid", UI("MenuHolder", UI("Background", dailyAwards.transform, typeof(Image)).transform).transform).transform;
		for (int i = 1; i <= 5; i++)
		{
			// All five claim buttons share the name "Claim", so `button Claim#3` reaches the third
			// day's.
			GameObject day = UI("DownloadButton_" + i, grid, typeof(Image));
			Button claim = Btn("Claim", day.transform);
			On(claim, daily.GetDailyRewards);
			// Day i uses the fields "day<i>" and "day<i>Flag", e.g. day3 and day3Flag; GetField
			// returns null for a missing one and SetValue then throws.
			typeof(Language_DailyReward).GetField("day" + i).SetValue(lDaily, Label("day" + i, day.transform));
			typeof(Language_DailyReward).GetField("day" + i + "Flag").SetValue(lDaily, Label("day" + i + "Flag", day.transform));
		}
		FillTexts(lDaily, dailyAwards.transform);     // dailyAwards
		daily.menuDailyRewards = dailyAwards;

		// PopUpInfo and PopUpYesNo
		Button btnPopUpInfoClose = Btn("BtnPopUpInfoClose", popUpInfoMenu.transform, "textBtnClose");
		On(btnPopUpInfoClose, popUpInfo.HideAlert);
		popUpInfo.textBtnClose = Child(btnPopUpInfoClose, "textBtnClose");
		FillTexts(popUpInfo, popUpInfoMenu.transform);
		popUpInfo.InAppMenu = inApp;
		Button btnYes = Btn("BtnYes", popUpYesNoMenu.transform, "textBtnYes");
		// A Yes click runs, in order: stop the pop-up animation, Farbanje.Clear,
		// StikerManager.Clear, DeleteSaveItem, then ResetAll.
		OnObj(btnYes, mm.PlayStopAnimation, yesNoAnimator);
		On(btnYes, farbanje.Clear);
		On(btnYes, stikerManager.Clear);
		On(btnYes, popUpYesNo.DeleteSaveItem);
		On(btnYes, sakaBase.ResetAll);
		Button btnNo = Btn("BtnNo", popUpYesNoMenu.transform, "textBtnNo");
		// A No click stops the pop-up animation, then sets the back escape state.
		OnObj(btnNo, mm.PlayStopAnimation, yesNoAnimator);
		On(btnNo, escape.SetBackStateEscape);
		popUpYesNo.btnYes = btnYes;
		popUpYesNo.textBtnYes = Child(btnYes, "textBtnYes");
		popUpYesNo.textBtnNo = Child(btnNo, "textBtnNo");
		FillTexts(popUpYesNo, popUpYesNoMenu.transform);

		// Fields that point across the scene.
		mm.CurrentMenu = mainMenu;
		// An empty array, not null, for the disabled objects.
		mm.disabledObjects = new GameObject[0];
		cms.popUpInfo = popUpInfo;
		facebook.popUpInfo = popUpInfo;
		facebook.langOptions = lOpt;
		facebook.btnLoginInApp = btnLogInApp.gameObject;
		facebook.btnLikeFacebook = btnVisitPage.gameObject;
		facebook.loadingGear = loadingGear;
		// All eleven menus' GameObjects, so LanguageManager reaches every language script.
		languageManager.arrAllMeniWithLanguage = new[] { mainMenu, buildMode1, buildMode2, buildMode4, load, options, inApp,
			dailyAwards, popUpInfoMenu, popUpYesNoMenu, popUpShare }.Select(m => m.gameObject).ToArray();
		// The escape handler's references to the back and close buttons of each screen, the menus,
		// the background and the copy holder.
		escape.btnInAppClose = btnInAppClose;
		escape.btnBackToMainMenu = btnBack1;
		escape.btnBackToChoseColor = btnBack2;
		escape.btnBackToEditDesign = btnBack4;
		escape.btnLoadExit = btnLoadExit;
		escape.btnPopUpTemplateNo = btnNo;
		escape.btnOptionsExit = btnOptionsBack;
		escape.btnSharePicture = btnShareClose;
		escape.menuManger = mm;
		escape.mainMenu = mainMenu.gameObject;
		escape.background = background;
		escape.load = load.gameObject;
		escape.buildMode1 = buildMode1.gameObject;
		escape.buildMode2 = buildMode2.gameObject;
		escape.buildMode4 = buildMode4.gameObject;
		escape.copyCommandHolder = copyHolder;
	}
}
