/*
 * Exercises CustomUnitMaker and UnitMakerHelper against the placeholder database, each class
 * starting from a fresh Session. The tests follow the game's order: SetupCustomUnits or
 * CreateNewUnit makes clones, RequiredVariables fills a clone's stats by its ID string, and the
 * spawn hooks then edit fresh weapon, move and unit objects. Expected values come from the
 * placeholder layout, whose lists end at weapon 52, move 20, prop 204 and icon 833.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Landfall.TABS;
using TFBGames;
using UnityEngine;
using Xunit;

namespace CustomUnits.Tests
{
	public class SetupAndCreateTests : Session
	{
		[Fact]
		public void SetupCustomUnits_RenamesFaction7_AndClonesSeventeenUnitsOncePerGUID()
		{
			// Counted first, so the check below proves 17 units were added and none replaced.
			int stockCount = database.Units.Count;
			UnitMakerHelper.SetupCustomUnits();
			Assert.Equal("literally anything you would imagine", database.Factions[7].Entity.Name);
			Assert.Equal(17, CustomUnitMaker.dico.Count);
			Assert.Equal(stockCount + 17, database.Units.Count);
			// Each clone is keyed by its own name, reachable by its GUID and listed exactly once.
			foreach (KeyValuePair<string, UnitBlueprint> entry in CustomUnitMaker.dico)
			{
				Assert.Equal(entry.Key, entry.Value.Name);
				Assert.Same(entry.Value, database.GetUnitByGUID(entry.Value.Entity.GUID));
				Assert.Single(database.Units, unit => unit == entry.Value);
			}
			// Stock vocalRefs contain the stock unit's name, so a match shows which stock unit
			// each clone was copied from.
			Assert.Equal(Stock(BaseID).vocalRef, CustomUnitMaker.dico["Fencer"].vocalRef);
			Assert.Equal(Stock("d1d75ab7-409f-4c39-b391-732529e1ff33").vocalRef, CustomUnitMaker.dico["very fast dragon"].vocalRef);
			Assert.Equal(Stock("6d89b150-3bd8-40b0-98eb-02ff66ee29a5").vocalRef, CustomUnitMaker.dico["bull rider"].vocalRef);
		}

		[Fact]
		public void CreateNewUnit_CopiesTheStockUnitUnderItsOwnGUID_AndTheStockUnitKeepsItsName()
		{
			UnitBlueprint stock = Stock(FireSnakeID);
			CustomUnitMaker.CreateNewUnit("Copy", FireSnakeID);
			UnitBlueprint copy = CustomUnitMaker.dico["Copy"];
			Assert.Equal("Copy", copy.Name);
			// The copy gets its own DatabaseEntity, so naming the copy leaves the stock name
			// alone.
			Assert.Equal("Fire Snake", stock.Name);
			Assert.NotEqual(stock.Entity.GUID, copy.Entity.GUID);
			Assert.Equal(stock.health, copy.health);
			Assert.Same(copy, database.GetUnitByGUID(copy.Entity.GUID));
		}

		[Fact]
		public void CreateNewUnit_WithANameAlreadyUsed_ThrowsBeforeTheDatabaseIsTouched()
		{
			CustomUnitMaker.CreateNewUnit("Copy", BaseID);
			int count = database.Units.Count;
			// The failing call must leave database.Units and unitsCreatedGUIDs as the first call
			// left them.
			Assert.Throws<ArgumentException>(() => CustomUnitMaker.CreateNewUnit("Copy", BaseID));
			Assert.Equal(count, database.Units.Count);
			Assert.Single(CustomUnitMaker.unitsCreatedGUIDs);
		}
	}

	public class StatsTests : Session
	{
		[Fact]
		public void RequiredVariables_GivesPikemanItsStats_AndAPlaceInFaction7()
		{
			// Pikeman's expected stats; prop order matters, since the sequences are compared
			// element by element. Icon 833 is the last placeholder icon.
			UnitBlueprint pikeman = CustomUnit("Pikeman");
			Assert.Equal(250, pikeman.forceCost);
			Assert.Equal(120f, pikeman.health);
			Assert.Same(database.Weapons[23], pikeman.RightWeapon);
			Assert.Same(database.CombatMoves[16], pikeman.objectsToSpawnAsChildren.Single());
			Assert.Equal(new[] { 166, 195, 34 }.Select(i => database.CharacterProps[i]), pikeman.m_props);
			Assert.Equal("Misc Attack Vocals/Peasant", pikeman.vocalRef);
			Assert.Contains(pikeman, database.Factions[7].Units);
			Assert.Same(database.Icons[833], pikeman.Entity.Icon);
		}

		[Fact]
		public void RequiredVariables_SeatsHoeOnTheBullRider_AndFourStockRidersOnTheDragon()
		{
			UnitBlueprint bullRider = CustomUnit("bull rider");
			UnitBlueprint dragon = CustomUnitMaker.dico["very fast dragon"];
			CustomUnitMaker.RequiredVariables(dragon.Entity.ID);
			Assert.Equal(new[] { CustomUnitMaker.dico["Hoe"] }, bullRider.Riders);
			// The bull rider carries the Hoe clone from dico, the dragon the same stock unit four
			// times.
			Assert.Equal(Enumerable.Repeat(Stock("8a142dd0-45a8-43a8-99b2-9d87c1518cc6"), 4), dragon.Riders);
		}

		[Fact]
		public void SetClothes_AppliesOnlyOnTheFirstCall_NewPropsBeforeTheUnitsOwn()
		{
			UnitBlueprint unit = Stock(BaseID);
			GameObject own = database.CharacterProps[0], added = database.CharacterProps[1];
			CustomUnitMaker.SetClothes(new List<GameObject> { added }, new[] { own }, unit);
			// The second call brings another list and no own props, yet the props stay as the
			// first call set them: added props first, then the unit's own.
			CustomUnitMaker.SetClothes(new List<GameObject> { database.CharacterProps[2] }, null, unit);
			Assert.Equal(new[] { added, own }, unit.m_props);
		}

		[Fact]
		public void AddUnitToFaction_AddsAUnitOnce_NamingItOnlyThen()
		{
			UnitBlueprint unit = Stock(BaseID);
			CustomUnitMaker.AddUnitToFaction(unit, database.Icons[1], "First", 7);
			// Neither adds the unit again nor renames it or changes its icon.
			CustomUnitMaker.AddUnitToFaction(unit, database.Icons[2], "Second", 7);
			Assert.Single(database.Factions[7].Units, unit);
			Assert.Equal("First", unit.Name);
			Assert.Same(database.Icons[1], unit.Entity.Icon);
		}

		[Fact]
		public void RequiredVariables_WithAMalformedID_ThrowsFormatException()
		{
			Assert.Throws<FormatException>(() => CustomUnitMaker.RequiredVariables("not a GUID"));
		}

		[Fact]
		public void TheStockFireSnake_KeepsItsStats_ItsMovesPosition_AndItsKillAfterSeconds()
		{
			UnitBlueprint stock = Stock(FireSnakeID);
			float health = stock.health;
			// No clone exists yet, so the stock snake's stats, faction 7 and its spawned unit are
			// expected untouched.
			CustomUnitMaker.RequiredVariables(FireSnakeID);
			(GameObject unitObject, GameObject move) = SpawnFireSnake(stock);
			Assert.Equal(health, stock.health);
			Assert.Empty(database.Factions[7].Units);
			Assert.Equal(0f, move.transform.position.y);
			Assert.True(unitObject.GetComponent<KillAfterSeconds>().enabled);
		}

		[Fact]
		public void EditUnitCombatMove_PutsACustomFireSnakesMoveAtItsHead()
		{
			// A clone named like the stock unit; it is expected to get 1.5 times the stock health
			// and the move placement that the stock snake is spared.
			CustomUnitMaker.CreateNewUnit("Fire Snake", FireSnakeID);
			UnitBlueprint snake = CustomUnitMaker.dico["Fire Snake"];
			CustomUnitMaker.RequiredVariables(snake.Entity.ID);
			Assert.Equal(Stock(FireSnakeID).health * 1.5f, snake.health);
			Assert.Equal(new Vector3(0f, 4f, 1f), SpawnFireSnake(snake).move.transform.position);
		}

		[Fact]
		public void EventsAfterSpawn_DisablesACustomFireSnakesKillAfterSeconds()
		{
			CustomUnitMaker.CreateNewUnit("Fire Snake", FireSnakeID);
			GameObject unitObject = SpawnFireSnake(CustomUnitMaker.dico["Fire Snake"]).unitObject;
			// KillAfterSeconds starts enabled, so false proves EventsAfterSpawn turned it off.
			Assert.False(unitObject.GetComponent<KillAfterSeconds>().enabled);
		}

		/// <summary>
		/// Spawns the unit with its head at (0, 4, 1) and a combat move, and calls both spawn hooks.
		/// </summary>
		private (GameObject unitObject, GameObject move) SpawnFireSnake(UnitBlueprint snake)
		{
			GameObject unitObject = new GameObject(snake.Name);
			DataHandler data = unitObject.AddComponent<DataHandler>();
			data.head = new GameObject("Head");
			data.head.transform.position = new Vector3(0f, 4f, 1f);
			unitObject.AddComponent<Unit>().data = data;
			unitObject.AddComponent<KillAfterSeconds>();
			// Created unparented at the origin, so any other position comes from
			// EditUnitCombatMove.
			GameObject move = new GameObject("Combat move");
			UnitMakerHelper.EditUnitCombatMove(snake.Entity.ID, move, snake, unitObject, database);
			UnitMakerHelper.EventsAfterSpawn(unitObject, snake, snake.Entity.ID);
			return (unitObject, move);
		}
	}

	public class SelectUnusedUnitTests : Session
	{
		[Fact]
		public void SelectUnusedUnit_ReturnsTheLastBlueprintWhoseRightWeaponIsThatWeapon()
		{
			UnitBlueprint pikeman = CustomUnit("Pikeman");
			CustomUnitMaker.RequiredVariables(CustomUnitMaker.dico["Fencer"].Entity.ID);
			// Stock unit 23 also holds Weapons[23], yet the Pikeman clone's ID is expected.
			Assert.Equal(pikeman.Entity.ID, CustomUnitMaker.SelectUnusedUnit(23));
		}

		[Fact]
		public void SelectUnusedUnit_RemembersItsFirstAnswerPerIndex_EmptyIncluded()
		{
			// No unit holds weapon 51, so the answer is empty.
			Assert.Equal("", CustomUnitMaker.SelectUnusedUnit(51));
			string first = CustomUnitMaker.SelectUnusedUnit(23);
			// Among the placeholder units only unit 23 holds weapon 23.
			Assert.Equal(database.Units[23].Entity.ID, first);
			// The weapons move after the first answers; unchanged answers show that each index's
			// result, empty ones included, is remembered, which is why Session clears both
			// unusedUnitsFound collections.
			Stock(BaseID).RightWeapon = database.Weapons[51];
			database.Units[40].RightWeapon = database.Weapons[23];
			Assert.Equal("", CustomUnitMaker.SelectUnusedUnit(51));
			Assert.Equal(first, CustomUnitMaker.SelectUnusedUnit(23));
		}
	}

	/// <summary>
	/// WriteStuffDown writes by relative file name, so each test runs in a new temporary folder.
	/// </summary>
	public class WriteStuffDownTests : Session, IDisposable
	{
		private readonly string previous = Directory.GetCurrentDirectory();
		private readonly string folder = Directory.CreateTempSubdirectory().FullName;
		public WriteStuffDownTests()
		{
			// The current directory is process-wide; Dispose restores it and deletes the folder
			// with all that was written.
			Directory.SetCurrentDirectory(folder);
		}
		public void Dispose()
		{
			Directory.SetCurrentDirectory(previous);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void WriteStuffDown_WritesTheFourListsAsIndexNameAndIDEntries()
		{
			CustomUnitMaker.WriteStuffDown();
			// Unit entries take four lines (index, name, ID, blank), the others three (index,
			// name, blank).
			Assert.Equal(new[] { "0", "Stock unit 0", BaseID, "" }, File.ReadLines("UnitIDs.txt").Take(4));
			Assert.Equal(new[] { "52", "Weapon 52", "" }, File.ReadLines("WeaponIDs.txt").TakeLast(3));
			Assert.Equal(new[] { "20", "Move 20", "" }, File.ReadLines("CombatMoves.txt").TakeLast(3));
			Assert.Equal(new[] { "833", "Icon 833", "" }, File.ReadLines("Icons.txt").TakeLast(3));
		}

		[Fact]
		public void WriteStuffDown_ListsOnlyRangedProjectiles_AndNamesAWeaponWithoutAWeaponComponent()
		{
			// Appended as weapon 53, the only weapon without a Weapon component.
			database.Weapons.Add(new GameObject("No weapon"));
			CustomUnitMaker.WriteStuffDown();
			string[] lines = File.ReadAllLines("Projectiles.txt");
			// Projectile entries are numbered 0 and 1 in order of listing, not by weapon index;
			// the weapon without a Weapon component gets its name, then the exception's text,
			// which starts with its full type name.
			Assert.Equal(new[] { "0", "Projectile 14", "", "1", "Projectile 28", "", "No weapon" }, lines.Take(7));
			Assert.StartsWith(typeof(NullReferenceException).FullName, lines[7]);
		}

		[Fact]
		public void WriteStuffDown_WritesNothingWhenAllFiveExist_AndAllFiveWhenOneIsMissing()
		{
			CustomUnitMaker.WriteStuffDown();
			database.Icons[0].name = "Renamed";
			CustomUnitMaker.WriteStuffDown();
			// ElementAt(1) is icon 0's name; the old name shows the second call wrote nothing.
			Assert.Equal("Icon 0", File.ReadLines("Icons.txt").ElementAt(1));
			File.Delete("Projectiles.txt");
			// With Projectiles.txt gone, all five files are written again, Icons.txt included.
			CustomUnitMaker.WriteStuffDown();
			Assert.Equal("Renamed", File.ReadLines("Icons.txt").ElementAt(1));
			Assert.True(File.Exists("Projectiles.txt"));
		}
	}

	public class SpawnHookTests : Session
	{
		[Fact]
		public void EditUnitWeapon_FitsAztecSacrificesWeapon_AndAddsABlinkDaggerToItsAttackEffects()
		{
			UnitBlueprint unit = CustomUnit("Aztec Sacrifice");
			// A fresh instance of the unit's database weapon, so the hook's edits stay off the
			// shared entry.
			GameObject weapon = Spawn(unit.RightWeapon);
			UnitMakerHelper.EditUnitWeapon(unit.Entity.ID, weapon, unit, HoldingHandler.HandType.Primary, database);
			Weapon stats = weapon.GetComponent<Weapon>();
			Assert.Equal(0.36f, weapon.transform.localScale.y, 5);
			Assert.Equal(2f, stats.maxRange, 5);
			Assert.Equal(0.3f, stats.internalCooldown);
			// The placeholder weapon starts with no attack effects, so only the BlinkDagger on the
			// weapon object is expected.
			Assert.Equal(new AttackEffect[] { weapon.GetComponent<BlinkDagger>() }, stats.attackEffects);
		}

		[Fact]
		public void EditUnitWeapon_GivesBlowdartersRangedWeaponTwoProjectiles()
		{
			UnitBlueprint unit = CustomUnit("Blowdarter");
			GameObject weapon = Spawn(unit.RightWeapon);
			UnitMakerHelper.EditUnitWeapon(unit.Entity.ID, weapon, unit, HoldingHandler.HandType.Primary, database);
			// The placeholder ranged weapon starts with one projectile and no spread.
			Assert.Equal(2, weapon.GetComponent<RangeWeapon>().numberOfObjects);
			Assert.Equal(2.87f, weapon.GetComponent<RangeWeapon>().spread);
		}

		[Fact]
		public void EditUnitWeapon_SoftensOnlyRiotPolicesLeftWeapon()
		{
			UnitBlueprint unit = CustomUnit("Riot Police");
			GameObject right = Spawn(unit.RightWeapon), left = Spawn(unit.LeftWeapon);
			UnitMakerHelper.EditUnitWeapon(unit.Entity.ID, right, unit, HoldingHandler.HandType.Primary, database);
			UnitMakerHelper.EditUnitWeapon(unit.Entity.ID, left, unit, HoldingHandler.HandType.Left, database);
			Assert.Equal(100f, right.GetComponent<CollisionWeapon>().damage);
			// Only the Left call is expected to change damage, from 100 to 70.
			Assert.Equal(70f, left.GetComponent<CollisionWeapon>().damage, 4);
		}

		[Fact]
		public void EditCrowUnit_SwapsASummonersSummonForAnyUnitBut46_52AndSpearGods_AndKeepsOthers()
		{
			// Without SetupCustomUnits, so the Summoner is the only clone.
			CustomUnitMaker.CreateNewUnit("Summoner", BaseID);
			UnitBlueprint summoner = CustomUnitMaker.dico["Summoner"], crow = database.Units[0], other = Stock(FireSnakeID);
			// A stock parent gets the very same crow back.
			Assert.Same(crow, UnitMakerHelper.EditCrowUnit(crow, crow.Entity.ID, other.Entity.ID, other, database));
			// Only unit 0 and the Summoner may come back; a broken exclusion returns 46 or 52 often.
			for (int i = 1; i < PlaceholderContent.UnitCount; i++)
			{
				if (i != 46 && i != 52)
				{
					database.Units[i].Entity.Name = "Spear God";
				}
			}
			// A hundred calls, because the answer can differ from call to call.
			for (int i = 0; i < 100; i++)
			{
				Assert.Contains(UnitMakerHelper.EditCrowUnit(crow, crow.Entity.ID, summoner.Entity.ID, summoner, database), new[] { crow, summoner });
			}
		}

		[Fact]
		public void ProjectileSwaps_GiveSpearGodObject25_AndKeepOtherProjectiles()
		{
			UnitBlueprint spearGod = database.Units.Single(unit => unit.Name == "Spear God"), other = Stock(BaseID);
			GameObject projectile = spearGod.RightWeapon.GetComponent<RangeWeapon>().objectToSpawn;
			// Object 25 replaces Spear God's projectile; -1 keeps another parent's.
			Assert.Equal(25, UnitMakerHelper.EditProjectileObjectTypeToObject(projectile, spearGod.Entity.ID, spearGod, database));
			Assert.Equal(-1, UnitMakerHelper.EditProjectileObjectTypeToObject(projectile, other.Entity.ID, other, database));
			Assert.Null(UnitMakerHelper.EditProjectileObjectType(projectile, spearGod.Entity.ID, spearGod, database));
			// The unit swap for that ID answers with the Peasant clone, so the clone has to exist
			// first.
			CustomUnitMaker.CreateNewUnit("Peasant", BaseID);
			Assert.Same(CustomUnitMaker.dico["Peasant"], UnitMakerHelper.EditProjectileObjectType(projectile, "hello fellow gamers", other, database));
		}
	}
}
