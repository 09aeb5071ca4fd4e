// The host's scene: what Unity's scene file would hold, built in code with the program's own classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Scene
{
	// The components a command can name, by type name (several of a type are picked by index).
	public readonly Dictionary<string, List<Component>> Parts = new Dictionary<string, List<Component>>();
	readonly List<Component> _prefabParts = new List<Component>();
	readonly Dictionary<UILabel, string> _shown = new Dictionary<UILabel, string>();
	readonly List<Each_SimDrone> _simDrones = new List<Each_SimDrone>();

	public main Main { get { return (main)Parts["main"][0]; } }

	/// <summary>
	/// Throws if no component of that type was added.
	/// </summary>
	public T Get<T>(int index = 0) where T : Component { return (T)Parts[typeof(T).Name][index]; }

	public static Scene Build()
	{
		PlayerLoop.Unload();
		Scene scene = new Scene();
		// Wire must run after Create, because it looks up the created parts to fill references.
		scene.Create();
		scene.Wire();
		// The drone popup's items, as main.Change_Drone reads them.
		scene.Main._UIDroneList.items.AddRange(new[] { "CoDrone II", "CoDrone MINI", "CoDrone DIY", "CoDrone", "CoDrone (BT)", "Rokit Drone" });
		// Loading happens after wiring, so whatever it starts finds references already filled.
		PlayerLoop.Load();
		scene.Frame();
		// The labels' initial texts are recorded here, so the first command reports only its own
		// changes.
		scene.Changes();
		return scene;
	}

	T Add<T>(string name) where T : Component, new()
	{
		T c = new GameObject(name).AddComponent<T>();
		List<Component> list;
		// Components of one type share a list in creation order; a command's index is its position
		// in that list.
		if (!Parts.TryGetValue(typeof(T).Name, out list))
			Parts[typeof(T).Name] = list = new List<Component>();
		list.Add(c);
		return c;
	}

	void Create()
	{
		Add<main>("main");
		Add<ProgramManager>("ProgramManager");
		Add<IOManager>("IOManager");
		Add<GameManager>("GameManager");
		Add<GroupControlManager>("GroupControlManager");
		Add<CoDronSensorManager>("CoDronSensorManager");
		Add<LockManager>("LockManager");
		Add<MiniGameManager>("MiniGameManager");
		Add<SimulationManager>("SimulationManager");
		Add<DroneManager>("DroneManager");
		Add<MainMenuUI>("MainMenuUI");
		Add<DeviceValues>("DeviceValues");
		Add<MiniMapEvent>("MiniMapEvent");
		Add<MiniGameValue>("MiniGameValue");
		Add<TargetModeValue>("TargetModeValue");
		for (int i = 0; i < 10; i++)
		{
			Main._RobotConnector[i] = Add<RobotConnector>("RobotConnector[" + i + "]");
			Main._RobotConnector2[i] = Add<RobotConnector2>("RobotConnector2[" + i + "]");
			Main._TrimManager[i] = Add<TrimManager>("TrimManager[" + i + "]");
			// Trim manager i works on connector i.
			Main._TrimManager[i]._RobotConnector = Main._RobotConnector[i];
		}
		SimulationManager sim = Get<SimulationManager>();
		for (int i = 0; i < 4; i++)
		{
			RobotConnectorBoard board = Add<RobotConnectorBoard>("RobotConnectorBoard[" + i + "]");
			SimulationConnect connect = Add<SimulationConnect>("SimulationConnect[" + i + "]");
			connect._RobotConnectorBoard = board;
			Each_SimDrone drone = Add<Each_SimDrone>("Each_SimDrone[" + i + "]");
			drone._SimulationConnect = connect;
			// Drone numbers run 1 to 4.
			drone._nDroneNumber = i + 1;
			drone._trDrone = drone.transform;
			// The markers stand 1/300 of a unit off, the scale absolute mode's pushes have (Each_SimDrone.FixedUpdate_AddForce);
			// RC mode pushes a right stick along _trLeft, as absolute mode pushes it along +x.
			drone._trUp = Child(drone.transform, "up", Vector3.up / 300f);
			drone._trLeft = Child(drone.transform, "left", Vector3.right / 300f);
			drone._trForward = Child(drone.transform, "forward", Vector3.forward / 300f);
			drone._rbDrone = drone.gameObject.AddComponent<Rigidbody>();
			drone._rbDrone.useGravity = false;
			drone._rbDrone.mass = 1f / 300f;
			drone._rbDrone.inertiaTensor = Vector3.one * 1.5e-4f;		// a full A or D turns it about 30 degrees a second
			drone._rbDrone.drag = drone._rbDrone.angularDrag = (10 - 6) * 2 + 2;	// in flight at SimulationManager's start _nDrag 6
			_simDrones.Add(drone);
			// Field names are built from i + 1. If one of those fields is renamed, GetField
			// returns null and Build throws.
			typeof(main).GetField("_RobotConnectorBoard_" + (i + 1)).SetValue(Main, board);
			typeof(SimulationManager).GetField("_SimulationConnect_" + (i + 1)).SetValue(sim, connect);
			typeof(SimulationManager).GetField("_Each_SimDrone" + (i + 1)).SetValue(sim, drone);
		}
		// The simulation's board is drone 1's board.
		sim._RobotConnectorBoard = Main._RobotConnectorBoard_1;
		sim._Each_SimDrone1.gameObject.AddComponent<DroneCollision>();
		// Game 3: shots leave drone 1's muzzle; black balls leave a point at the arena's edge, the launcher turning at its middle.
		sim._trBulletFire = Child(sim._Each_SimDrone1.transform, "muzzle", Vector3.forward * 10);
		sim._trBallLuncher = Child(sim.transform, "ball launcher", new Vector3(0, 0, 500));
		sim._trFirePoint = Child(sim._trBallLuncher, "fire point", new Vector3(0, 0, 490));
		sim._ballLookAt = Add<BallLookAt>("BallLookAt");
		sim._trAutoPositionBall = sim._ballLookAt.transform;

		Get<CoDronSensorManager>()._RobotConnector0 = Main._RobotConnector[0];
		Get<CoDronSensorManager>()._RobotConnector20 = Main._RobotConnector2[0];
		Get<GameManager>()._RobotConnector = Main._RobotConnector[0];
		Get<MiniGameManager>()._RobotConnector = Main._RobotConnector[0];
		Get<MiniGameManager>()._RobotConnector2 = Main._RobotConnector2[0];
		Get<MiniMapEvent>().gameObject.AddComponent<UnityEngine.UI.Image>();
		Get<DeviceValues>().miniMaps = new Sprite[4];		// the maps a click on the mini-map shows (blank)
		foreach (string name in new[] { "Language", "Language.Sim", "Language.Game" })
			Add<Each_Language>(name);
		foreach (Type col in new[] { typeof(MiniGame_BarCol), typeof(MiniGame_CubeCol), typeof(MiniGame_CarCol) })
			new GameObject(col.Name).AddComponent(col);

		// Prefabs are kept under an object that is never active, as assets are outside the scene.
		Transform prefabs = new GameObject("Prefabs").transform;
		// Objects under an inactive parent are not returned by FindObjectsOfType, which is why
		// Wire adds _prefabParts explicitly.
		prefabs.gameObject.SetActive(false);
		Each_Cell cell = Prefab<Each_Cell>(prefabs, "Cell");
		for (int i = 0; i < 3; i++)
		{
			cell._each_Language[i] = new GameObject("Cell._each_Language[" + i + "]").AddComponent<Each_Language>();
			cell._each_Language[i].transform.SetParent(cell.transform);
			_prefabParts.Add(cell._each_Language[i]);
		}
		Get<ProgramManager>()._goCellTemp = cell.gameObject;
		sim._pfBullet = Prefab<Bullet>(prefabs, "Bullet").gameObject;
		sim._pfBlackBall = Prefab<BlackBall>(prefabs, "BlackBall").gameObject;
	}

	static Transform Child(Transform parent, string name, Vector3 at)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent);
		t.localPosition = at;
		return t;
	}

	T Prefab<T>(Transform prefabs, string tag) where T : Component, new()
	{
		T c = new GameObject(tag) { tag = tag }.AddComponent<T>();
		c.transform.SetParent(prefabs);
		_prefabParts.Add(c);
		return c;
	}

	// Every reference a scene would hold: a manager where the field's type is one, else a blank placeholder.
	void Wire()
	{
		// The list is copied before filling, so placeholders created during the loop are not
		// visited again here; Placeholder fills them itself.
		foreach (Component c in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Concat(_prefabParts).ToArray())
			Fill(c, PathOf(c));
	}

	string PathOf(Component c)
	{
		foreach (var part in Parts)
		{
			int index = part.Value.IndexOf(c);
			if (index >= 0)
				return part.Value.Count > 1 ? part.Key + "[" + index + "]" : part.Key;
		}
		return c.gameObject.name;
	}

	void Fill(Component owner, string path)
	{
		// Each type up to MonoBehaviour is walked with DeclaredOnly, so inherited fields are
		// visited once, at the type that declares them.
		for (Type type = owner.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Only public fields and fields marked SerializeField are filled, as Unity's
				// serializer would.
				if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), false).Length == 0)
					continue;
				string at = path + "." + f.Name;
				// Unity's serializer never leaves a public list or array null.
				if (f.GetValue(owner) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(owner, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
				if (f.FieldType.IsArray)
				{
					Array array = (Array)f.GetValue(owner);
					Type element = f.FieldType.GetElementType();
					// Only null slots of an existing array are filled; a zero-length array stays
					// empty.
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) == null)
							array.SetValue(Placeholder(element, owner, at + "[" + i + "]"), i);
				}
				else if (f.GetValue(owner) == null)
				{
					// A field left null here stays null when its type is neither a single manager
					// nor something Placeholder can make.
					object value = Manager(f.FieldType) ?? Placeholder(f.FieldType, owner, at);
					if (value != null)
						f.SetValue(owner, value);
				}
			}
		}
	}

	Component Manager(Type type)
	{
		List<Component> list;
		// A type with several parts, such as RobotConnector, is never injected this way.
		return Parts.TryGetValue(type.Name, out list) && list.Count == 1 ? list[0] : null;
	}

	object Placeholder(Type type, Component owner, string path)
	{
		if (type == typeof(Sprite) || type == typeof(Material) || type == typeof(RenderTexture))
			return Activator.CreateInstance(type);
		// Types with a key in Parts never get a placeholder, so such fields stay null unless
		// Create set them; plain classes stay null too.
		if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) || Parts.ContainsKey(type.Name))
			return null;
		GameObject go = new GameObject(path);
		// The placeholder is parented under its owner and named by its path.
		go.transform.SetParent(owner.transform);
		if (type == typeof(GameObject))
			return go;
		if (type == typeof(Transform))
			return go.transform;
		if (typeof(AutoAlpha).IsAssignableFrom(type))
			go.AddComponent<UISprite>();
		Component c = go.AddComponent(type);
		Fill(c, path);
		return c;
	}

	// The shown labels whose text changed since the last call, as "path: text" lines.
	public List<string> Changes()
	{
		List<string> lines = new List<string>();
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			string old;
			if (_shown.TryGetValue(label, out old) && old == label.text)
				continue;
			// A new label with empty text is not reported, but a label emptied later is. Newlines
			// are escaped so each change stays on one output line.
			if (old != null || label.text != "")
				lines.Add(label.gameObject.name + ": " + label.text.Replace("\n", "\\n"));
			_shown[label] = label.text;
		}
		return lines;
	}

	// One frame; the arena's floor holds the sim drones up (the soccer pitch stands higher).
	public void Frame()
	{
		PlayerLoop.Frame();
		// When _nBG is 3 the floor is at 13.5; otherwise it is at 0.
		float floor = Get<SimulationManager>()._nBG == 3 ? 13.5f : 0f;
		foreach (Each_SimDrone drone in _simDrones)
		{
			Vector3 p = drone.transform.localPosition;
			if (p.y < floor)
			{
				drone.transform.localPosition = new Vector3(p.x, floor, p.z);
				// Only the downward motion is stopped; horizontal velocity carries on.
				drone._rbDrone.velocity = new Vector3(drone._rbDrone.velocity.x, 0, drone._rbDrone.velocity.z);
			}
		}
	}
}
