// Plays the editor's part: builds each scene's objects in code, as the scenes would have saved them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Engine.Load calls Build while its building flag is set, so no script is awoken during a build.
/// Fields set here are in place before Load awakens the scripts on the new active objects, and Fill
/// only fills fields that are still null, so whatever a builder sets by hand stays.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Five rallies of six stages each, so stage levels run from 1 to 30: level 7 gives (7 - 1) / 6
	/// = 1, "Finland", and (7 - 1) % 6 + 1 = 1, so "Finland 1".
	/// </summary>
	static readonly string[] rallies = { "Italy", "Finland", "France", "Mexico", "Wales" };

	/// <summary>Builds the objects of the scene with that index and returns the scene's name.</summary>
	public static string Build(int level)
	{
		switch (level) {
			case 0: return Menu();
			case 31: return Standings();
			case 32: return Garage();
			case 33: return Arcade();
			// The Loading scene holds only the loader, whose Start then loads whatever level
			// loadHandler.LivelloDaCaricare names.
			case 34: New("Loader", typeof(loadHandler)); return "Loading";
			default: return Stage(level);
		}
	}

	static string Menu()
	{
		// The windows start closed, so their scripts are not awoken until something calls
		// SetActive(true) on them.
		MenuHandling menu = New("Menu", typeof(MenuHandling), typeof(menuSounds)).GetComponent<MenuHandling>();
		menu.settingsWindow = Closed("settingsWindow", typeof(settingsHandler));
		menu.palmares = Closed("palmares", typeof(palmareshandler));
		menu.purchaseWindow = Closed("purchaseWindow");
		New("Ruler", typeof(MenuRuler));
		New("Music", typeof(musicSingleton));
		// The shop's root is the same object as the menu's purchase window.
		New("Shop", typeof(iapsHandler)).GetComponent<iapsHandler>().thisRoot = menu.purchaseWindow;
		GameObject camera = New("Camera", typeof(Camera), typeof(shakeMen));
		// The tag lets Camera.main find this camera.
		camera.tag = "MainCamera";
		camera.GetComponent<shakeMen>().magnitude = 1;
		New("Showcase", typeof(rotateCar)).GetComponent<rotateCar>().coeff = 30;
		GameObject equipment = New("Equipment", typeof(InvDatabase), typeof(EquipItems));
		equipment.GetComponent<InvDatabase>().items.Add(new InvBaseItem { id = 1, name = "Helmet", minItemLevel = 1, maxItemLevel = 10 });
		equipment.GetComponent<InvDatabase>().items.Add(new InvBaseItem { id = 2, name = "Gloves", minItemLevel = 5, maxItemLevel = 15 });
		// Id 3 is in neither database entry, so InvDatabase.FindByID(3) gives null.
		equipment.GetComponent<EquipItems>().itemIDs = new[] { 1, 2, 3 };
		Fill("drivername", "codrivername", "confirmName", "ChoseLanguage", "ReviewWind", "LikeWind", "discThing");
		return "Menu";
	}

	static string Stage(int level)
	{
		GameObject car = New("Car", typeof(BoxCollider), typeof(Rigidbody), typeof(Drivetrain), typeof(GestioneDecal));
		// Example's drive and hit actions find the car by this tag, and only while it is active.
		car.tag = "Car";
		car.layer = 8;
		car.GetComponent<Drivetrain>().shiftUpRPM = 8000;
		car.GetComponent<Drivetrain>().gear = 1;
		// Eighty placeholder textures, named "1" to "80".
		car.GetComponent<GestioneDecal>().Bandiere = Enumerable.Range(1, 80).Select(i => new Texture { name = "" + i }).ToArray();
		LcdCockpit cockpit = New("Cockpit", typeof(LcdCockpit)).GetComponent<LcdCockpit>();
		cockpit.Drivetrain = car;
		// No open prefixes are given, so leds0 to leds4 are all closed.
		cockpit.leds = Make<GameObject[]>("leds", 5);
		New("RpmSi");
		LightsScript lights = New("BrakeLights", typeof(MeshRenderer), typeof(LightsScript)).GetComponent<LightsScript>();
		// Each glow is a LensFlare on its own new object, glows0 and glows1, and both objects stay
		// active.
		lights.glows = Make<LensFlare[]>("glows", 2);
		lights.initialGlow = 0.2f;
		lights.stopGlow = 1;
		New("Brake", typeof(TouchGestion));
		GestoreCampionato gestore = New("Finish", typeof(BoxCollider), typeof(GestoreCampionato)).GetComponent<GestoreCampionato>();
		gestore.StartTiming = New("Start", typeof(BoxCollider), typeof(StartTiming));
		// The sixth stage of a rally goes on to scene 31, the standings: level 6 gives 31, while
		// level 7 gives 8.
		gestore.levelToLoad = level % 6 == 0 ? 31 : level + 1;
		gestore.tempoObiettivo = 120;
		gestore.pesiPiloti = new float[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
		gestore.tempiStage = new float[10];
		gestore.targetTime = 120;
		gestore.Winreward = 1000;
		gestore.preRootClassific = New("preRootClassific");
		gestore.GameRoot = Closed("GameRoot");
		GameObject camera = New("Camera", typeof(Camera), typeof(HandCamEffect), typeof(CamSmoothFollow));
		camera.tag = "MainCamera";
		// Disabled, so the frame loop calls none of its methods.
		camera.GetComponent<CamSmoothFollow>().enabled = false;
		HandCamEffect hand = camera.GetComponent<HandCamEffect>();
		hand.magnitude = 1;
		// This field holds the camera's GameObject, not the component.
		hand.CamSmoothFollow = camera;
		hand.PreRoot = gestore.preRootClassific;
		hand.GameRoot = gestore.GameRoot;
		New("Headlight", typeof(LightIllumino)).GetComponent<LightIllumino>().PoS = new Vector3(0, 1, 2);
		New("Shadow", typeof(seguiCar));
		New("Checkpoint", typeof(MeshRenderer), typeof(BoxCollider), typeof(removeMesh));
		New("FrontLights", typeof(spegniFariAvanti));
		New("Reflections", typeof(keepACube)).GetComponent<keepACube>().renderFromPosition = car.transform;
		Fill("prevAggre", "posizioni");
		return rallies[(level - 1) / 6] + " " + ((level - 1) % 6 + 1);
	}

	static string Standings()
	{
		// Of roots0 to roots2, only roots0 starts with the open prefix, so it alone is active.
		New("Standings", typeof(ClassificheFinali)).GetComponent<ClassificheFinali>().roots = Make<GameObject[]>("roots", 3, "roots0");
		Fill();
		return "Standings";
	}

	static string Garage()
	{
		GarageHandler garage = New("Garage", typeof(GarageHandler)).GetComponent<GarageHandler>();
		// This makes Car0 to Car10, and only Car0 is open, since "Car10" starts with "Car1", not
		// "Car0".
		garage.Cars = Make<GameObject[]>("Car", 11, "Car0");
		foreach (GameObject car in garage.Cars) car.AddComponent<rotateCar>().coeff = 30;
		garage.ButtonLab = New("ButtonLab", typeof(UILabel)).GetComponent<UILabel>();
		garage.ButtonLab.text = "40000";
		New("Reflections", typeof(keepACube)).GetComponent<keepACube>().renderFromPosition = garage.Cars[0].transform;
		Fill();
		return "Garage";
	}

	static string Arcade()
	{
		GameObject countries = New("Countries");
		for (int c = 0; c < rallies.Length; c++) {
			string country = rallies[c];
			StageArcade arcade = New(country, typeof(StageArcade)).GetComponent<StageArcade>();
			// Country c gets levels c * 6 + 1 to c * 6 + 6, the same levels that Stage names after
			// it: France, with c = 2, gets 13 to 18.
			arcade.stageToLoad = Enumerable.Range(c * 6 + 1, 6).ToArray();
			arcade.targetTime = Enumerable.Repeat(120f, 6).ToArray();
			arcade.TgtTimeLast = 120;
			arcade.countryNumber = c;
			arcade.mainRoot = countries;
			arcade.thisRoot = arcade.gameObject;
			arcade.Coppa = Make<GameObject[]>(country + "Coppa", 6);
			arcade.StageRecord = Make<UILabel[]>(country + "StageRecord", 6);
			arcade.StageTarget = Make<UILabel[]>(country + "StageTarget", 6);
			// Every lock object's name starts with the open prefix, so all seven are active, while
			// the cups and rewards are closed.
			arcade.lucchetto = Make<GameObject[]>(country + "lucchetto", 7, country + "lucchetto");
			arcade.reward = Make<GameObject[]>(country + "reward", 7);
		}
		return "Arcade";
	}

	/// <summary>
	/// New objects start active. The constructor has already added the Transform, so the listed
	/// components follow it.
	/// </summary>
	static GameObject New(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// The object is deactivated after its components are added, so Load skips it and its scripts
	/// wait for a later SetActive(true).
	/// </summary>
	static GameObject Closed(string name, params Type[] components)
	{
		GameObject go = New(name, components);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Fills each script field that the scene left unset, as the editor would: an object of its own
	/// named after the field, closed unless its name starts with one of those open; a component on
	/// such an object; a blank placeholder for art and sound; ten of them for an array.
	/// </summary>
	static void Fill(params string[] open)
	{
		// GameObject.all grows as Make adds objects, so the loop indexes and recounts instead of
		// enumerating the list, which would throw on the change. The new objects are reached too,
		// and their scripts' null fields are filled in turn. Value-type fields are never null and
		// are left as they are.
		for (int i = 0; i < Engine.Objects.Count(); i++)
			foreach (MonoBehaviour script in Engine.Objects.ElementAt(i).GetComponents<MonoBehaviour>())
				foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (field.GetValue(script) == null) field.SetValue(script, Make(field.FieldType, field.Name, 10, open));
	}

	static T Make<T>(string name, int count, params string[] open) { return (T)Make(typeof(T), name, count, open); }

	static object Make(Type type, string name, int count, string[] open)
	{
		// Elements are named by index, so "leds" gives leds0, leds1 and so on; an element that
		// Make cannot build stays null.
		if (type.IsArray) {
			Array items = Array.CreateInstance(type.GetElementType(), count);
			for (int i = 0; i < count; i++) {
				object item = Make(type.GetElementType(), name + i, count, open);
				if (item != null) items.SetValue(item, i);
			}
			return items;
		}
		if (type == typeof(GameObject)) {
			GameObject go = new GameObject(name);
			// The object is active only when its name starts with one of the open prefixes, so
			// with none given it is closed.
			go.SetActive(open.Any(name.StartsWith));
			return go;
		}
		// A component gets a new active object named after the field.
		if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
		// Art and sound placeholders come from the type's parameterless constructor; they are not
		// GameObjects, so they join no scene list.
		if (typeof(Object).IsAssignableFrom(type)) {
			Object placeholder = (Object)Activator.CreateInstance(type);
			placeholder.name = name;
			return placeholder;
		}
		// Any other type, such as a string or a list, gives null, so Fill leaves that field unset.
		return null;
	}
}
