// The game's scenes in build order, built in code: the objects each .unity scene would hold, with the
// fields the editor would set. Art is blank, named placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Each button object a script shows or hides, with the method its press calls.
    public static readonly List<(GameObject button, string method)> buttons = new List<(GameObject, string)>();

    /// <summary>
    /// The build index is the order added: mainMenu 0, CarSelection 1, modeSelection 2,
    /// LevelSelection 3, levels "01".."10" at 4..13, Free Roam 14, Classic Menu 15, Garage 16 and
    /// Classic Mode Selection 17. Each entry pairs a name with the method that builds that scene.
    /// </summary>
    public static void Register()
    {
        Engine.scenes.Add(("mainMenu", MainMenu));
        Engine.scenes.Add(("CarSelection", CarSelection));
        // This scene is built inline: one ModeOfGame script whose BlackBG is the Animator on a
        // separate "Black BG" object.
        Engine.scenes.Add(("modeSelection", () => Go("Mode Of Game").AddComponent<ModeOfGame>().BlackBG = Add<Animator>("Black BG")));
        Engine.scenes.Add(("LevelSelection", LevelSelection));
        // i.ToString("00") gives "01".."10". All ten levels share the one Level builder, so they
        // hold the same objects.
        for (int i = 1; i <= 10; i++) Engine.scenes.Add((i.ToString("00"), Level));
        Engine.scenes.Add(("Free Roam", FreeRoam));
        Engine.scenes.Add(("Classic Menu", ClassicMenu));
        Engine.scenes.Add(("Garage", Garage));
        Engine.scenes.Add(("Classic Mode Selection", ClassicModeSelection));
    }

    /// <summary>
    /// The parameters come in the order x, z, y, but they are placed into Vector3(x, y, z). A null
    /// parent makes the object a root. The tag is set only when one is given, and the active state
    /// is applied last, after parenting.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float z = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The pair is appended to the static list and never removed here, so rebuilding a scene adds
    /// new entries beside the old ones.
    /// </summary>
    static GameObject Button(string method, GameObject go)
    {
        buttons.Add((go, method));
        return go;
    }

    /// <summary>
    /// The new object is created and the component added in one call. The component is returned, so
    /// callers use .gameObject when they need the object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Go(name, parent, active).AddComponent<T>();

    static GameObject Cam(string name, bool active = true, string tag = null, float x = 0, float z = 0, float y = 0)
    {
        var go = Go(name, null, active, tag, x, z, y);
        go.AddComponent<Camera>();
        return go;
    }

    /// <summary>
    /// The stub Collider carries the radius. Trigger spheres mark zones; solid ones are bodies.
    /// </summary>
    static GameObject Sphere(GameObject go, float radius, bool trigger)
    {
        var c = go.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Fields are looked up by public name at runtime, for numbered fields such as "car0" + 1 =
    /// "car01". A name with no matching public field makes GetField return null, and SetValue then
    /// throws.
    /// </summary>
    static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    static void MainMenu()
    {
        // The four audio sources are children of the SoundManager object.
        var sound = Go("SoundManager").AddComponent<SoundManager>();
        sound.click = Add<AudioSource>("Click", sound.gameObject);
        sound.cheers = Add<AudioSource>("Cheers", sound.gameObject);
        sound.error = Add<AudioSource>("Error", sound.gameObject);
        sound.menuBG = Add<AudioSource>("Menu Music", sound.gameObject);
        Go("Ads").AddComponent<AdsScript>();
        Go("Back Key").AddComponent<StartAppBackPlugin>();
        Cam("Main Camera", tag: "MainCamera");
        var menu = Go("Menu").AddComponent<mainMenu>();
        menu.loadingTimer = 3;
        menu.loadingPanel = Add<Animator>("Loading Panel").gameObject;
        // The three control buttons start hidden, so "click ArrowControl" reports the button as
        // not shown until the menu script activates its object. Their method names are used
        // exactly as they are written.
        menu.ArrowBtn = Button("ArrowControl", Go("Arrow Button", active: false));
        menu.TiltBtn = Button("tileControl", Go("Tilt Button", active: false));
        menu.SteeringBtn = Button("SteerringControl", Go("Steering Button", active: false));
        menu.Soundobject = Go("Settings", active: false);
        menu.soundOn = Go("Sound On Icon", active: false);
        menu.soundOff = Go("Sound Off Icon");
        menu.instantiationPoint = Go("Instantiation Point", z: 5).transform;
        var prefabs = Go("Prefabs", active: false);
        // Bus 1..4 sit under the inactive "Prefabs" object, so they are inactive in the hierarchy
        // and "show" skips them.
        menu.selectedCars = Enumerable.Range(1, 4).Select(n => Go("Bus " + n, prefabs)).ToArray();
        menu.removeAdsBox = Button("ShowRemoveAds", Go("Remove Ads Box"));
        menu.removeAdsPrompt = Add<Animator>("Remove Ads Prompt");
        // The prompt's CanvasGroup starts non-interactable.
        menu.removeAdsPrompt.gameObject.AddComponent<CanvasGroup>().interactable = false;
        menu.notEnoughCash = Add<Animator>("Not Enough Cash");
        menu.fadeBG = Add<Animator>("Fade BG");
        menu.totalMoneyText = Add<Text>("Cash");
        menu.BlackBGMenu = Add<Animator>("Black BG");
    }

    static void CarSelection()
    {
        // The main camera starts near Bus 1, which stands at x 592.7, z 294.8.
        var cam = Cam("Main Camera", tag: "MainCamera", x: 592.749f, y: 27.57f, z: 284.793f);
        cam.AddComponent<CameraAnimations>();
        var m = Go("Car Selection Manager").AddComponent<CarSelectionManager>();
        m.mainCam = cam;
        m.upgradesCam = Cam("Upgrades Camera", active: false);
        m.camPos = new[] { "Engine View", "Speed View", "Steering View", "Brakes View" }.Select(n => Go(n).transform).ToArray();
        // The arrays are indexed by bus 0..3. For example, Bus 2 (i = 1) stands at x 584.9, z
        // 315.8 and has price 1000, engine 3000, speed 160, steering 30 and brakes 5000. The
        // maxima are the same for every bus: 5000, 200, 50 and 8000.
        float[] x = { 592.7f, 584.9f, 478.8f, 347.2f }, z = { 294.8f, 315.8f, 246f, 197.2f };
        float[] price = { 0, 1000, 2000, 3000 }, engine = { 2500, 3000, 4500, 3500 }, speed = { 110, 160, 140, 180 };
        float[] steer = { 30, 30, 40, 45 }, brakes = { 3000, 5000, 4000, 7000 };
        m.objects = Enumerable.Range(0, 4).Select(i =>
        {
            var r = Go("Bus " + (i + 1), x: x[i], z: z[i]).AddComponent<CarRotation>();
            // Bus 1 and Bus 3 turn clockwise; Bus 2 and Bus 4 do not.
            r.clockWise = i % 2 == 0;
            r.carPrice = price[i];
            r.engineVal = engine[i];
            r.maxEngVal = 5000;
            r.speedVal = speed[i];
            r.maxsSeedVal = 200;
            r.steerVal = steer[i];
            r.maxSteerVal = 50;
            r.brakeVal = brakes[i];
            r.maxBrakeVal = 8000;
            return r.gameObject;
        }).ToArray();
        // Both panels are assigned to the script field and to a local, so the children below can
        // be placed under them.
        var selection = m.carSelectionPanel = Go("Car Selection Panel");
        var upgrade = m.carUpgradePanel = Go("Car Upgrade Panel", active: false);
        m.locked = Go("Locked", selection, false);
        // The "Select" button is shown from the start, while "Purchase" and "Locked" start hidden
        // inside the selection panel.
        m.nextBtn = Button("Select", Go("Select Button", selection));
        m.purchaseBtn = Button("Purchase", Go("Purchase Button", selection, false));
        m.upgradeBtn = Go("Upgrade Button", selection);
        m.purchasePrice = Add<Text>("Price", selection);
        m.engineBar = Add<Image>("Engine Bar", selection);
        m.speedBar = Add<Image>("Speed Bar", selection);
        m.steerBar = Add<Image>("Steering Bar", selection);
        m.brakeBar = Add<Image>("Brakes Bar", selection);
        m.engineBarU = Add<Image>("Engine Bar U", upgrade);
        m.speedBarU = Add<Image>("Speed Bar U", upgrade);
        m.steerBarU = Add<Image>("Steering Bar U", upgrade);
        m.brakeBarU = Add<Image>("Brakes Bar U", upgrade);
        // The four upgrade panels start hidden inside the upgrade panel, which is itself hidden.
        m.upgradePanel = new[] { "Engine Panel", "Speed Panel", "Steering Panel", "Brakes Panel" }.Select(n => Go(n, upgrade, false)).ToArray();
        m.totalMoneyText = Add<Text>("Cash");
        m.cashError = Go("Cash Error", active: false);
        m.carUnLockedEffect = Go("Unlock Effect", active: false);
        m.congratulationsPanel = Go("Congratulations", active: false);
        m.BlackBG = Add<Animator>("Black BG");
        m.addCashPrompt = Add<Animator>("Add Cash Prompt");
        m.addCashPrompt.gameObject.AddComponent<CanvasGroup>().interactable = false;
        m.noAdsAvailable = Add<Animator>("No Ads");
        m.blackBGAddCash = Add<Animator>("Add Cash BG");
    }

    static void LevelSelection()
    {
        var l = Go("Level Selection").AddComponent<levelSelection>();
        // Only levels 02..10 get fields, for example "level02L", "level02Locked" and
        // "level02UnLocked". Level 01 has none here.
        for (int n = 2; n <= 10; n++)
        {
            var id = n.ToString("00");
            Set(l, "level" + id + "L", Add<Image>("Level " + id).gameObject);
            Set(l, "level" + id + "Locked", new Sprite("Level " + id + " Locked"));
            Set(l, "level" + id + "UnLocked", new Sprite("Level " + id + " Unlocked"));
        }
        l.errorText = Go("Error Text", active: false);
        l.BlackBG = Add<Animator>("Black BG");
    }

    // Every level "01".."10": the bus starts at the origin, the pick point is ahead, the drop point
    // further on; an obstacle and a fail zone lie to the side.
    static void Level()
    {
        var canvas = Go("RCCCanvas");
        canvas.AddComponent<Canvas>();
        // The camera sits 10 units behind the origin and 4 units up, behind the bus.
        var mainCam = Cam("RCCMainCamera", tag: "MainCamera", y: 4, z: -10);
        mainCam.AddComponent<RCCCarCamera>();
        // The pick point is a trigger of radius 3 at z 30 and also carries the GameplayManager.
        var pick = Sphere(Go("Pick Point", z: 30), 3, true);
        var gm = pick.AddComponent<GameplayManager>();
        gm.passengerCount = 3;
        gm.timer = 100;
        gm.loadingTimer = 3;
        gm.IndicatorSound = Add<AudioSource>("Indicator Sound").gameObject;
        gm.HornSound = Add<AudioSource>("Horn Sound").gameObject;
        // The pick camera stands at x 10, y 5, z 30 and rotates around the pick point.
        gm.pickCam = Cam("Pick Camera", x: 10, y: 5, z: 30);
        gm.pickCam.AddComponent<RotatingCamera>().cube = pick.transform;
        gm.mainCam = mainCam;
        gm.actionCam = Cam("Action Camera");
        gm.failPanel = Go("Fail Panel", canvas);
        gm.pauseAnimator = Add<Animator>("Pause Panel", canvas);
        // The pause panel is the same object that holds the pause Animator.
        gm.pausePanel = gm.pauseAnimator.gameObject;
        gm.completePanel = Go("Complete Panel", canvas);
        gm.scoreText = Add<Text>("Cash Earned", gm.completePanel);
        gm.timerText = Add<Text>("Timer", canvas);
        gm.CImage = Add<Image>("Collision Gauge", canvas);
        gm.loadingPanel = Add<Animator>("loadingScreenPanel").gameObject;
        // The four buses all start inactive and tagged Player. Each has a solid sphere of radius
        // 2, a Rigidbody, the car controller, a body renderer, four wheel objects, two headlights,
        // two indicators and a trigger "Door" tagged TP at x 2.
        gm.playerCars = Enumerable.Range(1, 4).Select(n =>
        {
            var bus = Sphere(Go("Bus " + n, active: false, tag: "Player"), 2, false);
            bus.AddComponent<Rigidbody>();
            bus.AddComponent<RCCCarControllerV2>();
            Add<Renderer>("Body", bus);
            foreach (var wheel in new[] { "Wheel FL", "Wheel FR", "Wheel RL", "Wheel RR" }) Go(wheel, bus);
            var lights = Go("Headlights", bus);
            Add<Light>("Headlight L", lights);
            Add<Light>("Headlight R", lights);
            var indicators = Go("Indicators", bus);
            Add<Light>("Right Indicator", indicators);
            Add<Light>("Left Indicator", indicators);
            Sphere(Go("Door", bus, tag: "TP", x: 2), 0.5f, true);
            return bus;
        }).ToArray();
        // Three passengers, "Alexis", "Alexis (1)" and "Alexis (2)", stand at x 8, 10 and 12
        // beside the pick point at z 30. Each has a small trigger, a Rigidbody and an Animator.
        foreach (var i in new[] { 0, 1, 2 })
        {
            var p = Sphere(Go(i == 0 ? "Alexis" : "Alexis (" + i + ")", x: 8 + 2 * i, z: 30), 0.3f, true);
            p.AddComponent<Rigidbody>();
            var walk = p.AddComponent<PassengerMovement>();
            walk.Passenger = p.AddComponent<Animator>();
            walk.movingSpeed = 1.5f;
        }
        // The drop point at z 100 receives the same playerCars array the GameplayManager holds,
        // not a copy.
        var drop = Sphere(Go("Drop Point", z: 100), 3, true).AddComponent<DropPoint>();
        drop.DropCam = Cam("Drop Camera", x: 10, y: 5, z: 100);
        drop.playerCars = gm.playerCars;
        drop.canStartCoroutine = true;
        // Only "Drop Target" has a collider and a tag, DPT. "Drop 2" and "Drop 3" are bare
        // position markers.
        Sphere(Go("Drop Target", tag: "DPT", x: 8, z: 100), 0.5f, true);
        Go("Drop 2", x: 10, z: 104);
        Go("Drop 3", x: 12, z: 96);
        // The obstacle is solid, at x -20, z 50. The fail zone is a trigger at x -40, and its
        // script reports through the level's fail panel.
        Sphere(Go("Obstacle", x: -20, z: 50), 1, false);
        Sphere(Go("Fail Zone", x: -40), 3, true).AddComponent<scri>().failPanel = gm.failPanel;
    }

    static void FreeRoam()
    {
        // Each Free Roam bus starts inactive and tagged PlayerCar. It has a COM child, a body
        // renderer, a "Player Body" trigger tagged Player and a "Door" trigger tagged Door at z
        // -6.
        var active = Go("Active Car").AddComponent<ActiveCar>();
        active.objects = Enumerable.Range(1, 4).Select(n =>
        {
            var bus = Sphere(Go("Bus " + n, active: false, tag: "PlayerCar"), 2, false);
            bus.AddComponent<Rigidbody>();
            Go("COM", bus, tag: "COM");
            Add<Renderer>("Body", bus);
            Sphere(Go("Player Body", bus, tag: "Player"), 1, true);
            Sphere(Go("Door", bus, tag: "Door", z: -6), 0.5f, true);
            return bus;
        }).ToArray();
        // There is one inactive camera per bus, in the same order as the buses.
        active.Cameras = Enumerable.Range(1, 4).Select(n => Cam("Bus " + n + " Camera", false)).ToArray();
        Go("Car Values").AddComponent<CarValues>();
        Go("Paint").AddComponent<CarColorChange>().textures = new[] { new Texture("Paint Red"), new Texture("Paint Blue"), new Texture("Paint Green") };
        var canvas = Go("RCCCanvas");
        canvas.AddComponent<Canvas>();
        // The bus stop is a trigger of radius 3 at z 50. Its camera, the minimap camera, the
        // marker and the canvas are handed to its BusTrigger.
        var stop = Sphere(Go("Bus Stop", z: 50), 3, true).AddComponent<BusTrigger>();
        stop.PointCam = Cam("Stop Camera", x: 5, y: 3, z: 50);
        stop.RCCCanves = canvas;
        stop.MiniMapCam = Cam("MiniMap Camera", y: 50);
        stop.Point = Go("Stop Marker", z: 50);
        // The pick point at x 50 is tied to Bus 1 only.
        Sphere(Go("Pick Point", x: 50), 3, true).AddComponent<PickPoint>().mycar = active.objects[0];
    }

    static void ClassicMenu()
    {
        var menu = Go("Menu Manager", z: 5).AddComponent<MainMenuManager>();
        var prefabs = Go("Prefabs", active: false);
        // The fields car01..car04 are filled by name with the buses under the inactive "Prefabs"
        // object.
        for (int n = 1; n <= 4; n++) Set(menu, "car0" + n, Go("Bus " + n, prefabs));
        menu.LoadingScreen = Go("Loading Screen");
        menu.MainMenu = Go("Menu");
    }

    static void Garage()
    {
        var garage = Go("Garage").AddComponent<ColoerSelection>();
        garage.carPoint = Go("Car Point", z: 5).transform;
        var prefabs = Go("Prefabs", active: false);
        for (int n = 1; n <= 4; n++)
        {
            var bus = Go("Bus " + n, prefabs, tag: "PlayerCar");
            Add<Renderer>("Body", bus);
            Set(garage, "car0" + n, bus);
        }
        // Nine paint textures are made, named "Paint 1" to "Paint 9".
        garage.textures = Enumerable.Range(1, 9).Select(n => new Texture("Paint " + n)).ToArray();
        garage.suspension = Go("Suspension Panel");
        garage.engine = Go("Engine Panel", active: false);
        garage.vinayals = Go("Vinyls Panel", active: false);
        garage.suspensionUpgrade = Button("SuspensionUpgrade", Go("Suspension Upgrade Button", garage.suspension));
        // The engine upgrade button sits inside the hidden engine panel, so clicking EngineUpgrade
        // reports it as not shown until that panel is active.
        garage.engineUpgrade = Button("EngineUpgrade", Go("Engine Upgrade Button", garage.engine));
        garage.COMupgrade = Add<Image>("Suspension Bar", garage.suspension);
        garage.engUp = Add<Image>("Engine Bar", garage.engine);
        garage.totalCoinsText = Add<Text>("Coins");
    }

    static void ClassicModeSelection()
    {
        var modes = Go("Mode Selection").AddComponent<ModeSelection>();
        modes.modeSelection = Go("Mode Panel");
        modes.levelSelection = Go("Level Panel", active: false);
        modes.loadingScreen = Go("Loading Screen", active: false);
        // Each of level01..level10 gets a button object, "Level 01".."Level 10", registered with
        // the method "Level01".."Level10". All of them sit inside the Level Panel, which starts
        // hidden.
        for (int n = 1; n <= 10; n++) Set(modes, "level" + n.ToString("00"), Button("Level" + n.ToString("00"), Go("Level " + n.ToString("00"), modes.levelSelection)));
    }
}
