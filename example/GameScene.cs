/*
 * Builds the game's prefabs and its one scene in code through Engine. Register fills the static
 * prefab fields, sets which physics layers ignore each other, and registers Build under Name.
 * Build reads those fields when the scene is loaded, so Register has to run first. Build creates
 * the managers, audio, windows, camera, rails, cargo spawner, road, taxi, police, tutorial and ad
 * controllers, and links them through public fields. Child, Box and Sound make child objects.
 * Cargo, Building, Good and Missile each register a prefab by passing Engine.Prefab a setup
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GameScene and its prefabs, built in code as the engine's scene and prefab files would hold
/// them. Rails are 2 apart; a building is 4 deep, so the 30 on the road stay inside the street's
/// radius; the taxi's box reaches 2 ahead of it and its missiles start 3 ahead.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Register uses this key for Engine.RegisterScene, and Program uses it for Engine.LoadScene.
	/// </summary>
	public const string Name = "GameScene";

	/// <summary>
	/// These are null until Register assigns them. Build hands them on to the scene's components.
	/// </summary>
	static GameObject tapjoyPrefab, openIABPrefab, gamingCenterPrefab, taxiModel;
	static GameObject[] cargoPrefabs, presets, presets2;
	static GameObject coin, key, nitro, shield, magnet, daily, magicBox;
	static Material billboardMaterial;

	public static void Register()
	{
		// debugPanel starts inactive, so debugText, which sits inside it, stays hidden as well,
		// even though it is active itself.
		tapjoyPrefab = Engine.Prefab("TapjoyController", go =>
		{
			TapjoyController tapjoy = go.AddComponent<TapjoyController>();
			tapjoy.debugPanel = Child(go, "debugPanel", Vector3.zero, false);
			tapjoy.debugTextCont = Child(tapjoy.debugPanel, "debugText", Vector3.zero);
		});
		openIABPrefab = Engine.Prefab("OpenIABEventManager", go => go.AddComponent<OpenIABEventManager>());
		gamingCenterPrefab = Engine.Prefab("GamingCenterManager", go => go.AddComponent<GamingCenterManager>());
		// The shield and nitro children start inactive. Nitro sits 1 behind the model and the
		// shadow projector 1 below it. Build gives this model to TaxiController.taxis.
		taxiModel = Engine.Prefab("taxi", go =>
		{
			ShipInstance ship = go.AddComponent<ShipInstance>();
			go.AddComponent<MeshRenderer>();
			ship.shildAnimated = Child(go, "shield", Vector3.zero, false, typeof(MeshRenderer));
			ship.nitro = Child(go, "nitro", new Vector3(0, 0, -1), false, typeof(MeshRenderer));
			ship.shadow = Child(go, "shadow", new Vector3(0, -1, 0), true, typeof(Projector)).GetComponent<Projector>();
		});
		// The size is used for both the collider and the model. The truck is 2.5 long and the van
		// 1.8.
		cargoPrefabs = new[] { Cargo("cargo_truck", new Vector3(1.2f, 1.2f, 2.5f)), Cargo("cargo_van", new Vector3(1.2f, 1, 1.8f)) };

		// Billboard reads this field, so every billboard's RandomMaterialHue points at this one
		// shared material.
		billboardMaterial = new Material();
		// o marks a free cell and X a blocked one, so each row below reads as the nine cells in
		// order. preset5, for example, blocks cells 6 and 8, the bottom-left and bottom-right.
		bool o = false, X = true;
		presets = new[]
		{
			Building("preset2", 1, o, o, o, o, o, o, o, o, o),
			Building("preset10", 1, o, o, o, o, o, o, o, o, o),
			Building("preset4", 1, o, o, o, o, o, o, o, o, o),
			Building("preset5", 1, o, o, o, o, o, o, X, o, X),
			Building("preset6", 1, o, X, o, o, o, o, o, o, o),
			Building("preset7", 1, X, o, o, o, o, X, o, o, o),
			Building("preset8", 1, o, o, o, o, X, o, o, o, o),
		};
		// The type-2 buildings. preset20 blocks cells 4 and 7, the centre and bottom-centre, and
		// preset21 blocks the whole top row.
		presets2 = new[]
		{
			Building("preset20", 2, o, o, o, o, X, o, o, X, o),
			Building("preset21", 2, X, X, X, o, o, o, o, o, o),
		};

		// Each good goes on the Goods layer with its own GoodObject subtype.
		coin = Good<CoinScript>("Coin");
		key = Good<KeyScript>("Key");
		nitro = Good<NitroObject>("Nitro");
		shield = Good<ShieldObject>("Shield");
		magnet = Good<MagnetObject>("Magnet");
		daily = Good<DailyObject>("DailyGood");
		magicBox = Good<MagicBoxObject>("MagicBox");

		// Missile returns nothing, so these two prefabs are only registered under their names.
		Missile("missile_syringe");
		Missile("missile_ticket");

		// The project's physics settings: the taxi, the police, the goods and other missiles never touch a missile.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Taxi"), LayerMask.NameToLayer("Missiles"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Police"), LayerMask.NameToLayer("Missiles"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Goods"), LayerMask.NameToLayer("Missiles"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Missiles"), LayerMask.NameToLayer("Missiles"));

		// Build is only handed over here. Engine runs it when the scene is loaded by Name.
		Engine.RegisterScene(Name, Build);
	}

	static void Build()
	{
		ManagersController managers = new GameObject("ManagersController").AddComponent<ManagersController>();
		managers.tapjoyControllerPrefab = tapjoyPrefab;
		managers.openIABPrefab = openIABPrefab;
		managers.gamingCenterManager = gamingCenterPrefab;

		// Each AudioSource child is named after the AudioController field it fills.
		GameObject audio = new GameObject("AudioController");
		AudioController sounds = audio.AddComponent<AudioController>();
		sounds.gameMusic = Sound(audio, "gameMusic");
		sounds.policeSound = Sound(audio, "policeSound");
		sounds.coinSound = Sound(audio, "coinSound");
		sounds.explosionSound = Sound(audio, "explosionSound");
		sounds.collideSound = Sound(audio, "collideSound");
		sounds.cllectSound = Sound(audio, "cllectSound");

		new GameObject("NotificationManager", typeof(NotificationManager));
		// All the windows share one object. The class names match the strings passed to
		// WindowManager.openWindow.
		new GameObject("WindowManager", typeof(WindowManager), typeof(MainMenuWindowController), typeof(PauseWindowController),
			typeof(SOSWindowController), typeof(GarageController), typeof(StoreWindowController), typeof(GamingHeaderController));

		// The camera sits 1 above and 8 behind the taxi, which is at (0, 2, 0). It is also given
		// to ShipCollider as shakingCamera.
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraScript));
		camera.transform.position = new Vector3(0, 3, -8);

		GameObject rails = new GameObject("RailsManager", typeof(RailsManager));
		// Nine rails with lineId 0 to 8, one for each building cell. CargoSpawner picks among them
		// with Random.Range(0, 9).
		for (int i = 0; i < 9; i++) Child(rails, "line" + i, Vector3.zero, true, typeof(LineScript)).GetComponent<LineScript>().lineId = i;

		// CargoSpawner parents every cargo it spawns to this object, and the road manager gets it
		// as cargoSpawner.
		GameObject cargoRoot = new GameObject("CargoSpawner");
		cargoRoot.AddComponent<CargoSpawner>().cargoPrefabs = cargoPrefabs;

		// The road gets three empty parents, plus a background plane 140 ahead scaled to 100 by
		// 100.
		InfinityObjectManager road = new GameObject("InfinityObjectManager").AddComponent<InfinityObjectManager>();
		road.presetsArray = presets;
		road.presetsArray2 = presets2;
		road.buildings = new GameObject("Buildings");
		road.planes = new GameObject("Planes");
		road.goods = new GameObject("Goods");
		road.cargoSpawner = cargoRoot;
		road.bgPlane = new GameObject("bgPlane", typeof(MeshRenderer));
		road.bgPlane.transform.position = new Vector3(0, 0, 140);
		road.bgPlane.transform.localScale = new Vector3(100, 100, 1);
		road.coinPrefab = coin;
		road.keyPrefab = key;
		road.nitroPrefab = nitro;
		road.shieldPrefab = shield;
		road.magnetPrefab = magnet;
		road.dailyBonusPrefab = daily;
		road.magicBoxPrefab = magicBox;

		// On the Taxi layer, so missiles pass through it. At y 2 it is on the middle row of the
		// 0/2/4 grid.
		GameObject taxi = new GameObject("Taxi", typeof(TaxiController), typeof(ShipCollider), typeof(SwipeDetector), typeof(ShootForward));
		taxi.layer = LayerMask.NameToLayer("Taxi");
		taxi.transform.position = new Vector3(0, 2, 0);
		// A depth of 4 makes the box span z -2 to 2. The kinematic body means scripts move the
		// taxi, not physics.
		taxi.AddComponent<BoxCollider>().size = new Vector3(1, 1, 4);
		taxi.AddComponent<Rigidbody>().isKinematic = true;
		taxi.GetComponent<TaxiController>().taxis = new[] { taxiModel };
		ShipCollider ship = taxi.GetComponent<ShipCollider>();
		ship.damangeSteam = Child(taxi, "damageSteam", Vector3.zero, false);
		ship.shakingCamera = camera;
		ship.shipExplosion = Child(taxi, "shipExplosion", Vector3.zero, false);
		ship.coinParticleSystem = Child(taxi, "coinParticles", Vector3.zero, false, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		ship.magnetParticleSystem = Child(taxi, "magnetParticles", Vector3.zero, false, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		ship.repairEffect = Child(taxi, "repairEffect", Vector3.zero, false);
		// Missiles start 3 ahead, which is 1 past the front of the box, and fly at 20.
		taxi.GetComponent<ShootForward>().velocity = 20;
		taxi.GetComponent<ShootForward>().shiftForward = 3;

		// Police starts at z -20. Its ShiftZ rises to approach (19), so its target z is -1, and
		// its 2-deep box then spans -2 to 0 and overlaps the taxi's -2 to 2.
		GameObject police = new GameObject("police", typeof(PoliceController));
		police.layer = LayerMask.NameToLayer("Police");
		police.transform.position = new Vector3(0, 2, -20);
		police.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
		police.AddComponent<Rigidbody>().isKinematic = true;
		// PoliceController.hide and show toggle this model.
		GameObject policeModel = Child(police, "model", Vector3.zero, true, typeof(MeshRenderer), typeof(AnimatePolice));
		policeModel.GetComponent<AnimatePolice>()._uvTieX = 4;
		policeModel.GetComponent<AnimatePolice>()._uvTieY = 2;
		police.GetComponent<PoliceController>().model = policeModel;

		GameObject tutorial = new GameObject("Tutorial", typeof(RectTransform), typeof(TutotialControler));
		TutotialControler tutor = tutorial.GetComponent<TutotialControler>();
		tutor.handImage = Child(tutorial, "hand", Vector3.zero);
		// The double-tap text starts hidden.
		tutor.doubleTapText = Child(tutorial, "doubleTapText", Vector3.zero, false, typeof(Text)).GetComponent<Text>();
		tutor.doubleTapText.text = "Double tap to fire!";

		new GameObject("InAppController", typeof(InAppController));

		GameObject ads = new GameObject("UnityAdsController");
		UnityAdsController adsController = ads.AddComponent<UnityAdsController>();
		// The button starts hidden. A click calls handler_showAds.
		adsController.button = Child(ads, "showAdsButton", Vector3.zero, false, typeof(Button));
		adsController.button.GetComponent<Button>().onClick.AddListener(adsController.handler_showAds);
		Child(adsController.button, "label", Vector3.zero, true, typeof(Text)).GetComponent<Text>().text = "Watch ad";

		GameObject inMobi = new GameObject("InMobiController");
		InMobiController inMobiController = inMobi.AddComponent<InMobiController>();
		// debugText sits inside the inactive logPanel.
		inMobiController.logPanel = Child(inMobi, "logPanel", Vector3.zero, false);
		inMobiController.debugText = Child(inMobiController.logPanel, "debugText", Vector3.zero, true, typeof(Text)).GetComponent<Text>();
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps local values, so localPosition is relative to
	/// the parent. An inactive child hides everything under it. With no types the object has only a
	/// Transform.
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 localPosition, bool active = true, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = localPosition;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The collider, when one is asked for, is on the scaled object, so it scales with it.
	/// </summary>
	static GameObject Box(GameObject parent, string name, Vector3 localPosition, Vector3 scale, bool collider)
	{
		GameObject box = Child(parent, name, localPosition, true, typeof(MeshRenderer));
		box.transform.localScale = scale;
		if (collider) box.AddComponent<BoxCollider>();
		return box;
	}

	static AudioSource Sound(GameObject audio, string name)
	{
		return Child(audio, name, Vector3.zero, true, typeof(AudioSource)).GetComponent<AudioSource>();
	}

	/// <summary>
	/// The model carries DestroyOnInvisible, which destroys its parent, so the whole cargo goes
	/// once the model is out of sight. The lights sit 0.4 to either side and 1 behind. The beacon
	/// is 0.7 up. The detonator, lights and beacon start inactive, and the shadow projector starts
	/// disabled.
	/// </summary>
	static GameObject Cargo(string name, Vector3 size)
	{
		return Engine.Prefab(name, go =>
		{
			go.AddComponent<MoveCargoBackward>();
			go.AddComponent<BoxCollider>().size = size;
			MissleCollider blast = go.AddComponent<MissleCollider>();
			blast.cargoObject = Box(go, "model", Vector3.zero, size, false);
			blast.cargoObject.AddComponent<DestroyOnInvisible>();
			blast.detonator = Child(go, "detonator", Vector3.zero, false);
			HeadlightsScript lights = go.AddComponent<HeadlightsScript>();
			lights.leftLight = Child(go, "leftLight", new Vector3(-0.4f, 0, -1), false);
			lights.rightLight = Child(go, "rightLight", new Vector3(0.4f, 0, -1), false);
			go.AddComponent<BeaconScript>().beaconController = Child(go, "beacon", new Vector3(0, 0.7f, 0), false);
			Child(go, "shadow", new Vector3(0, -1, 0), true, typeof(Projector), typeof(ShadowController)).GetComponent<Projector>().enabled = false;
		});
	}

	/// <summary>A building 4 deep: a body below the bottom rails and a box in each blocked cell, t1 to b3.</summary>
	static GameObject Building(string name, int buildType, params bool[] blocked)
	{
		// blocked needs at least nine entries, since the loop reads indices 0 to 8. The body spans
		// y -5 to -3, below the bottom cells at y 0. Only the cell boxes get colliders.
		return Engine.Prefab(name, go =>
		{
			InfiniteObject building = go.AddComponent<InfiniteObject>();
			building.buildType = buildType;
			// passability takes the same flags that pick the boxes.
			building.passability.toValues(blocked);
			go.AddComponent<MoveBackward>();
			Box(go, "body", new Vector3(0, -4, 0), new Vector3(7, 2, 4), false).AddComponent<DestroyOnInvisible>();
			// Cell i sits at x (i % 3 - 1) * 2 and y (2 - i / 3) * 2. For example, i = 5 gives x
			// 2, y 2, and i = 6 gives x -2, y 0. At 1.8 wide, neighbouring boxes 2 apart leave a
			// 0.2 gap.
			for (int i = 0; i < 9; i++)
				if (blocked[i]) Box(go, "block" + i, new Vector3((i % 3 - 1) * 2, (2 - i / 3) * 2, 0), new Vector3(1.8f, 1.8f, 4), true);
			GameObject place = Child(go, "billboards", new Vector3(-5, 1, 0));
			RandomBillboardPlace billboards = place.AddComponent<RandomBillboardPlace>();
			billboards.building = go;
			billboards.billBoardOne = Billboard(place, "billboardOne");
			billboards.billBoardTwo = Billboard(place, "billboardTwo");
		});
	}

	/// <summary>
	/// It starts inactive. InfiniteObject.removeBillBoards also deactivates it.
	/// </summary>
	static GameObject Billboard(GameObject place, string name)
	{
		GameObject board = Box(place, name, Vector3.zero, new Vector3(1, 1, 2), false);
		board.AddComponent<MeshResizer>().texture = new Texture2D(2, 1);
		board.AddComponent<RandomMaterialHue>().materilasToChange = new[] { billboardMaterial };
		board.AddComponent<MeshEnabler>();
		board.SetActive(false);
		return board;
	}

	/// <summary>
	/// The 0.8 cube has both a collider and a model. When the model goes out of sight,
	/// DestroyOnInvisible removes the good.
	/// </summary>
	static GameObject Good<T>(string name) where T : GoodObject
	{
		return Engine.Prefab(name, go =>
		{
			go.layer = LayerMask.NameToLayer("Goods");
			go.AddComponent<T>();
			go.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.8f);
			Box(go, "model", Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), false).AddComponent<DestroyOnInvisible>();
		});
	}

	/// <summary>
	/// The Rigidbody is left non-kinematic, unlike the taxi's and the police car's. The name is
	/// also passed as an extra argument to Engine.Prefab.
	/// </summary>
	static void Missile(string name)
	{
		Engine.Prefab(name, go =>
		{
			go.layer = LayerMask.NameToLayer("Missiles");
			MissleScript missile = go.AddComponent<MissleScript>();
			go.AddComponent<Rigidbody>();
			go.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 1);
			missile.missleObject = Box(go, "model", Vector3.zero, new Vector3(0.4f, 0.4f, 1), false);
			missile.detonator = Child(go, "detonator", Vector3.zero, false);
		}, name);
	}
}
