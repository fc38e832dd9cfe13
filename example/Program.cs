// Plays the game's part on the stand-ins' placeholder content: sets up the custom units, gives
// them their stats, spawns their weapons and moves, calls the spawn hooks and runs a few frames.
using System;
using System.IO;
using System.Linq;
using Landfall.TABS;
using TFBGames;
using UnityEngine;
using UnityEngine.Events;

// Runs the mod once against the placeholder content. It loads a fresh database, clones and fills
// the custom units, and prints faction 7 with each hand's weapon after the weapon hook. Next it
// spawns a created and a stock Fire Snake through both spawn hooks, tries the summon and
// projectile swaps, queries SelectUnusedUnit and prints the files WriteStuffDown leaves. Last it
// drives a few scene components with Engine.RunFrame. Load has to come first, because it starts
// the scene and installs the database that the rest reads.
LandfallUnitDatabase database = PlaceholderContent.Load();
// SetupCustomUnits fills CustomUnitMaker.dico with its clones and renames faction 7; the two
// CreateNewUnit calls below add to the same dictionary.
UnitMakerHelper.SetupCustomUnits();
// Two units as a player would make them in the game.
CustomUnitMaker.CreateNewUnit("Summoner", "e255e083-7421-4353-9fbd-48435bf6e396");
// This clone keeps the stock unit's name and differs from it in GUID only, yet the hooks below
// treat the two differently.
CustomUnitMaker.CreateNewUnit("Fire Snake", PlaceholderContent.FireSnakeID);
foreach (UnitBlueprint unit in CustomUnitMaker.dico.Values)
{
	CustomUnitMaker.RequiredVariables(unit.Entity.ID);
}
// With the stock GUID as well; the tests expect the stock snake's stats to stay as they were and
// it not to join faction 7.
CustomUnitMaker.RequiredVariables(PlaceholderContent.FireSnakeID);

// A null array prints as an empty list.
string Names(GameObject[] objects) => string.Join(", ", (objects ?? new GameObject[0]).Select(o => o.name));
Faction faction = database.Factions[7];
Console.WriteLine($"Faction 7: {faction.Entity.Name}");
foreach (UnitBlueprint unit in faction.Units)
{
	Console.WriteLine($"{unit.Name}: cost {unit.forceCost}, health {unit.health}, size {unit.minSizeRandom}-{unit.maxSizeRandom}, "
		+ $"right {unit.RightWeapon?.name}, left {unit.LeftWeapon?.name}, props [{Names(unit.m_props)}], "
		+ $"riders [{string.Join(", ", (unit.Riders ?? new UnitBlueprint[0]).Select(r => r.Name))}], icon {unit.Entity.Icon.name}, voice {unit.vocalRef}");
	// Pairs each hand's weapon with the hand type that EditUnitWeapon receives, so a hook can
	// treat the left hand apart, as Riot Police's does.
	foreach ((GameObject held, HoldingHandler.HandType hand) in new[] { (unit.RightWeapon, HoldingHandler.HandType.Primary), (unit.LeftWeapon, HoldingHandler.HandType.Left) })
	{
		if (held == null)
		{
			continue;
		}
		// A fresh instance of the database weapon, as the game spawns into a hand, so the hook's
		// edits never reach the shared entry in database.Weapons.
		GameObject weapon = PlaceholderContent.NewWeapon(database.Weapons.IndexOf(held));
		UnitMakerHelper.EditUnitWeapon(unit.Entity.ID, weapon, unit, hand, database);
		Weapon stats = weapon.GetComponent<Weapon>();
		RangeWeapon range = weapon.GetComponent<RangeWeapon>();
		// Every placeholder weapon has either a RangeWeapon or a CollisionWeapon, so one branch
		// finds its component; the bool test is UnityEngine.Object's null check.
		string attack = range ? $"{range.numberOfObjects} projectiles, spread {range.spread}" : $"damage {weapon.GetComponent<CollisionWeapon>().damage}";
		Console.WriteLine($"    {hand} {weapon.name}: scale {weapon.transform.localScale}, range {stats.maxRange}, cooldown {stats.internalCooldown}, {attack}, "
			+ $"attack effects [{string.Join(", ", stats.attackEffects.Select(e => e.GetType().Name))}]");
	}
}

// The clone is found by name and the stock unit by GUID, so both run the same hooks side by side.
foreach (UnitBlueprint snake in new[] { CustomUnitMaker.dico["Fire Snake"], database.GetUnitByGUID(new Guid(PlaceholderContent.FireSnakeID)) })
{
	GameObject unitObject = new GameObject(snake.Name);
	DataHandler data = unitObject.AddComponent<DataHandler>();
	data.head = new GameObject("Head");
	// The head sits away from the origin, where the move is created, so the print shows whether
	// EditUnitCombatMove moved the move to it.
	data.head.transform.position = new Vector3(0f, 4f, 1f);
	unitObject.AddComponent<Unit>().data = data;
	// Starts enabled; false in the print means EventsAfterSpawn turned it off.
	KillAfterSeconds killAfterSeconds = unitObject.AddComponent<KillAfterSeconds>();
	GameObject move = new GameObject("Combat move");
	UnitMakerHelper.EditUnitCombatMove(snake.Entity.ID, move, snake, unitObject, database);
	UnitMakerHelper.EventsAfterSpawn(unitObject, snake, snake.Entity.ID);
	Console.WriteLine($"{snake.Name} {snake.Entity.ID}: move at {move.transform.position}, KillAfterSeconds enabled: {killAfterSeconds.enabled}");
}

UnitBlueprint summoner = CustomUnitMaker.dico["Summoner"];
// Spear God is the last placeholder unit and holds ranged weapon 28.
UnitBlueprint spearGod = database.Units.First(u => u.Name == "Spear God");
UnitBlueprint crow = database.Units[0];
// Asked three times because the Summoner's summon can differ between calls.
for (int i = 0; i < 3; i++)
{
	Console.WriteLine($"Summoner summons {crow.Name}, spawned as: {UnitMakerHelper.EditCrowUnit(crow, crow.Entity.ID, summoner.Entity.ID, summoner, database).Name}");
}
Console.WriteLine($"Spear God summons {crow.Name}, spawned as: {UnitMakerHelper.EditCrowUnit(crow, crow.Entity.ID, spearGod.Entity.ID, spearGod, database).Name}");
GameObject projectile = spearGod.RightWeapon.GetComponent<RangeWeapon>().objectToSpawn;
foreach (UnitBlueprint parent in new[] { spearGod, summoner })
{
	// The tests expect a null unit and object index 25 for Spear God, and -1 from the index hook
	// for a parent whose projectile is kept.
	UnitBlueprint instead = UnitMakerHelper.EditProjectileObjectType(projectile, parent.Entity.ID, parent, database);
	Console.WriteLine($"{parent.Name}'s {projectile.name}: unit instead: {instead?.Name ?? "null"}, object index instead: "
		+ UnitMakerHelper.EditProjectileObjectTypeToObject(projectile, parent.Entity.ID, parent, database));
}

// No placeholder unit holds weapon 51, so that answer is expected empty; weapon 23 is held by
// stock unit 23 and the Pikeman clone.
foreach (int weaponIndex in new[] { 23, 51 })
{
	Console.WriteLine($"SelectUnusedUnit({weaponIndex}): \"{CustomUnitMaker.SelectUnusedUnit(weaponIndex)}\"");
}
// Writes into the current directory, and only when one of the five files is missing, so files left
// by an earlier run are printed unchanged.
CustomUnitMaker.WriteStuffDown();
foreach (string file in new[] { "UnitIDs.txt", "WeaponIDs.txt", "CombatMoves.txt", "Icons.txt", "Projectiles.txt" })
{
	// Unit entries take four lines and the others three, so eight lines show two entries or a
	// little more.
	Console.WriteLine($"{file}: {string.Join(" | ", File.ReadLines(file).Take(8))}");
}

// A scene's objects, with the values an inspector would give them.
GameObject textured = new GameObject("Textured");
Renderer renderer = textured.AddComponent<Renderer>();
textured.AddComponent<UVAnimation>().offsetPerFrame = new Vector2(0.5f, 0.25f);
UVAnimationCurve uvCurve = textured.AddComponent<UVAnimationCurve>();
uvCurve.X = true;
// Rises linearly from 0 to 2 between time 0 and 1; with X set the tests expect it to reset
// offsetPerFrame.x each frame.
uvCurve.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 2f));
GameObject root = new GameObject("Unit root");
DataHandler rootData = root.AddComponent<DataHandler>();
GameObject fallChild = new GameObject("Dont fall");
// The DataHandler is on the root, two levels above the damage component.
fallChild.transform.parent = root.transform;
UnitDontFallForSeconds dontFall = fallChild.AddComponent<UnitDontFallForSeconds>();
dontFall.seconds = 3f;
GameObject damageChild = new GameObject("Dont take damage");
damageChild.transform.parent = fallChild.transform;
UnitDontTakeDamageForSeconds dontTakeDamage = damageChild.AddComponent<UnitDontTakeDamageForSeconds>();
int updates = 0;
UpdateEvent updateEvent = new GameObject("Update event").AddComponent<UpdateEvent>();
updateEvent.updateEvent = new UnityEvent();
updateEvent.updateEvent.AddListener(() => updates++);
// Four frames of 0.25 seconds bring Time.time to 1; the first also runs Start on every behaviour
// made since Load.
for (int frame = 1; frame <= 4; frame++)
{
	Engine.RunFrame(0.25f);
	Console.WriteLine($"Frame {frame}: texture offset {renderer.material.GetTextureOffset("_MainTex")}");
}
// Called after Start has run; with seconds unset the damage timer takes the default that the tests
// expect to be 2.
dontFall.Go();
dontTakeDamage.Go();
Console.WriteLine($"cantFallForSeconds {rootData.cantFallForSeconds}, immunityForSeconds {rootData.immunityForSeconds}, UpdateEvent ran {updates} times");
