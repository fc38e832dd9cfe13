/*
 * Builds custom units in the shared LandfallUnitDatabase. CreateNewUnit clones a base blueprint by
 * GUID, AddUnitToFaction adds it to a faction, and SetClothes and Riders fill in its props and
 * riders. Static collections act as caches and registries that keep their contents between calls.
 * WriteStuffDown writes database indexes and names to text files for reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
namespace Landfall.TABS
{
	public class CustomUnitMaker
	{
		/// <summary>
		/// Parallel lists: the ID at position n in unusedUnitsFoundID is the cached result for the
		/// weapon index at position n here.
		/// </summary>
		public static List<int> unusedUnitsFoundWeapon = new List<int>();
		public static List<string> unusedUnitsFoundID = new List<string>();
		/// <summary>
		/// Holds the GUIDs already registered by CreateNewUnit, so each GUID is added to the
		/// database at most once.
		/// </summary>
		public static List<Guid> unitsCreatedGUIDs = new List<Guid>();
		public static Dictionary<string, UnitBlueprint> dico = new Dictionary<string, UnitBlueprint>();
		public static Dictionary<int, GameObject> projIndexToObj = new Dictionary<int, GameObject>();
		public static void RequiredVariables(string id)
		{
			// new Guid throws FormatException if id is not a valid GUID string.
			UnitBlueprint unitByGUID = LandfallUnitDatabase.GetDatabase().GetUnitByGUID(new Guid(id));
			List<GameObject> weapons = LandfallUnitDatabase.GetDatabase().Weapons;
			List<GameObject> combatMoves = LandfallUnitDatabase.GetDatabase().CombatMoves;
			List<GameObject> unitBases = LandfallUnitDatabase.GetDatabase().UnitBases;
			List<GameObject> characterProps = LandfallUnitDatabase.GetDatabase().CharacterProps;
			UnitMakerHelper.NewUnitStats(id, unitByGUID, weapons, combatMoves, unitBases, characterProps, LandfallUnitDatabase.GetDatabase());
		}
		public static void Riders(List<UnitBlueprint> riders, UnitBlueprint unit)
		{
			unit.Riders = riders.ToArray();
		}
		public static void SetClothes(List<GameObject> newProps, GameObject[] props, UnitBlueprint unit)
		{
			// Only the first call for a blueprint takes effect; later calls leave m_props as it
			// is.
			if (!unit.doneClothing)
			{
				unit.doneClothing = true;
				if (props != null)
				{
					// newProps is changed in place, and the new props come first. For example,
					// newProps [A] plus props [B, C] gives m_props [A, B, C].
					newProps.AddRange(props);
				}
				unit.m_props = newProps.ToArray();
			}
		}
		public static string SelectUnusedUnit(int weaponIndex)
		{
			string result = "";
			if (unusedUnitsFoundWeapon.Contains(weaponIndex))
			{
				// On a cache hit this returns the stored ID, which may be an empty string from an
				// earlier search that found nothing.
				return unusedUnitsFoundID[unusedUnitsFoundWeapon.IndexOf(weaponIndex)];
			}
			// Scans every loaded UnitBlueprint. If several hold that right weapon, the last one
			// visited wins; if none does, the empty result is cached.
			Resources.FindObjectsOfTypeAll<UnitBlueprint>().ToList().ForEach(delegate(UnitBlueprint u)
			{
				if (u.RightWeapon == LandfallUnitDatabase.GetDatabase().Weapons[weaponIndex])
				{
					result = u.Entity.ID;
				}
			});
			unusedUnitsFoundWeapon.Add(weaponIndex);
			unusedUnitsFoundID.Add(result);
			return result;
		}
		public static void WriteStuffDown()
		{
			string unitIDsFile = "UnitIDs.txt";
			string weaponIDsFile = "WeaponIDs.txt";
			string combatMovesFile = "CombatMoves.txt";
			string iconsFile = "Icons.txt";
			string projectilesFile = "Projectiles.txt";
			// Returns early only when all five files exist. If any file is missing, all five are
			// recreated, overwriting the ones already there. The paths are relative to the working
			// directory.
			if (File.Exists(unitIDsFile) && File.Exists(weaponIDsFile) && File.Exists(combatMovesFile) && File.Exists(iconsFile) && File.Exists(projectilesFile))
			{
				return;
			}
			StreamWriter unitIDsWriter = File.CreateText(unitIDsFile);
			for (int i = 0; i < LandfallUnitDatabase.GetDatabase().Units.Count; i++)
			{
				// Each record is the index, the name and the entity ID, followed by a blank line.
				unitIDsWriter.WriteLine(i);
				unitIDsWriter.WriteLine(LandfallUnitDatabase.GetDatabase().Units[i].Name);
				unitIDsWriter.WriteLine(LandfallUnitDatabase.GetDatabase().Units[i].Entity.ID);
				unitIDsWriter.WriteLine("");
			}
			unitIDsWriter.Close();
			StreamWriter weaponIDsWriter = File.CreateText(weaponIDsFile);
			for (int i = 0; i < LandfallUnitDatabase.GetDatabase().Weapons.Count; i++)
			{
				weaponIDsWriter.WriteLine(i);
				weaponIDsWriter.WriteLine(LandfallUnitDatabase.GetDatabase().Weapons[i].name);
				weaponIDsWriter.WriteLine("");
			}
			weaponIDsWriter.Close();
			StreamWriter combatMovesWriter = File.CreateText(combatMovesFile);
			for (int i = 0; i < LandfallUnitDatabase.GetDatabase().CombatMoves.Count; i++)
			{
				combatMovesWriter.WriteLine(i);
				combatMovesWriter.WriteLine(LandfallUnitDatabase.GetDatabase().CombatMoves[i].name);
				combatMovesWriter.WriteLine("");
			}
			combatMovesWriter.Close();
			StreamWriter iconsWriter = File.CreateText(iconsFile);
			for (int i = 0; i < LandfallUnitDatabase.GetDatabase().Icons.Count; i++)
			{
				iconsWriter.WriteLine(i);
				iconsWriter.WriteLine(LandfallUnitDatabase.GetDatabase().Icons[i].name);
				iconsWriter.WriteLine("");
			}
			iconsWriter.Close();
			StreamWriter projectilesWriter = File.CreateText(projectilesFile);
			// Counts only the ranged weapons written, so projectile numbers do not match weapon
			// indexes.
			int projectileIndex = 0;
			for (int i = 0; i < LandfallUnitDatabase.GetDatabase().Weapons.Count; i++)
			{
				try
				{
					// Thrower_Crow is left out even if it is ranged, and it does not use up a
					// projectile number.
					if (LandfallUnitDatabase.GetDatabase().Weapons[i].GetComponent<Weapon>().GetComponent<RangeWeapon>() && LandfallUnitDatabase.GetDatabase().Weapons[i].name != "Thrower_Crow")
					{
						projectilesWriter.WriteLine(projectileIndex);
						projectilesWriter.WriteLine(LandfallUnitDatabase.GetDatabase().Weapons[i].GetComponent<Weapon>().GetComponent<RangeWeapon>().objectToSpawn.name);
						projectilesWriter.WriteLine("");
						projectileIndex++;
					}
				}
				catch (Exception ex)
				{
					// If reading a weapon throws, its name and the exception text are written with
					// no index, and the loop continues.
					projectilesWriter.WriteLine(LandfallUnitDatabase.GetDatabase().Weapons[i].name);
					projectilesWriter.WriteLine(ex);
				}
			}
			projectilesWriter.Flush();
			projectilesWriter.Close();
		}
		public static void AddUnitToFaction(UnitBlueprint unit, Icon unitIcon, string name, int factionId)
		{
			Faction faction = LandfallUnitDatabase.GetDatabase().Factions[factionId];
			// If the unit is already in the faction, its name and icon stay unchanged.
			if (!faction.Units.Contains(unit))
			{
				unit.Entity.Name = name;
				unit.Entity.Icon = unitIcon;
				// Units is an array, so it is rebuilt with the unit added at the end.
				List<UnitBlueprint> list = faction.Units.ToList();
				list.Add(unit);
				faction.Units = list.ToArray();
			}
		}
		public static void CreateNewUnit(string name, string baseUnitID)
		{
			LandfallUnitDatabase database = LandfallUnitDatabase.GetDatabase();
			UnitBlueprint newUnit = new UnitBlueprint(database.GetUnitByGUID(new Guid(baseUnitID)));
			newUnit.Entity.Name = name;
			// This runs before the GUID check, so a repeated name throws ArgumentException before
			// the database is changed.
			dico.Add(newUnit.Entity.Name, newUnit);
			if (!unitsCreatedGUIDs.Contains(newUnit.Entity.GUID))
			{
				unitsCreatedGUIDs.Add(newUnit.Entity.GUID);
				database.AddUnitWithID(newUnit);
				database.Units.Add(newUnit);
			}
		}
	}
}
