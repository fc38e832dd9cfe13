using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
namespace Landfall.TABS
{
	/// <summary>
	/// Static caches live for the whole session and are never cleared.
	/// </summary>
	public class CustomUnitMaker
	{
		public static List<int> unusedUnitsFoundWeapon = new List<int>();
		public static List<string> unusedUnitsFoundID = new List<string>();
		public static List<Guid> unitsCreatedNames = new List<Guid>();
		public static Dictionary<string, UnitBlueprint> dico = new Dictionary<string, UnitBlueprint>();
		public static Dictionary<int, GameObject> projIndexToObj = new Dictionary<int, GameObject>();
		/// <summary>
		/// A malformed id makes the Guid constructor throw before any lookup.
		/// </summary>
		public static void RequiredVariables(string id)
		{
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
		/// <summary>
		/// Applies only on the first call per unit. The new props come first, the unit's existing
		/// props after, and newProps itself is changed.
		/// </summary>
		public static void SetClothes(List<GameObject> newProps, GameObject[] props, UnitBlueprint unit)
		{
			if (!unit.doneClothing)
			{
				unit.doneClothing = true;
				if (props != null)
				{
					newProps.AddRange(props);
				}
				unit.m_props = newProps.ToArray();
			}
		}
		/// <summary>
		/// Memoised per weapon index. The two lists are parallel and must only grow together.
		/// </summary>
		public static string SelectUnusedUnit(int weaponIndex)
		{
			string result = "";
			if (unusedUnitsFoundWeapon.Contains(weaponIndex))
			{
				return unusedUnitsFoundID[unusedUnitsFoundWeapon.IndexOf(weaponIndex)];
			}
			// Keeps the last matching blueprint. If none match, the initial result is cached and
			// returned for later calls too.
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
			string text = "UnitIDs.txt";
			string text2 = "WeaponIDs.txt";
			string text3 = "CombatMoves.txt";
			string text4 = "Icons.txt";
			string text5 = "Projectiles.txt";
			// Skips only when all five files exist; otherwise every file is rewritten, relative to
			// the working directory.
			if (File.Exists(text) && File.Exists(text2) && File.Exists(text3) && File.Exists(text4) && File.Exists(text5))
			{
				return;
			}
			// Each entry is an index line, a name line, an ID line, then a blank line.
			StreamWriter streamWriter = File.CreateText(text);
			for (int i = 0; i < LandfallUnitDatabase.GetDatabase().Units.Count; i++)
			{
				streamWriter.WriteLine(i);
				streamWriter.WriteLine(LandfallUnitDatabase.GetDatabase().Units[i].Name);
				streamWriter.WriteLine(LandfallUnitDatabase.GetDatabase().Units[i].Entity.ID);
				streamWriter.WriteLine("");
			}
			streamWriter.Close();
			StreamWriter streamWriter2 = File.CreateText(text2);
			for (int j = 0; j < LandfallUnitDatabase.GetDatabase().Weapons.Count; j++)
			{
				streamWriter2.WriteLine(j);
				streamWriter2.WriteLine(LandfallUnitDatabase.GetDatabase().Weapons[j].name);
				streamWriter2.WriteLine("");
			}
			streamWriter2.Close();
			StreamWriter streamWriter3 = File.CreateText(text3);
			for (int k = 0; k < LandfallUnitDatabase.GetDatabase().CombatMoves.Count; k++)
			{
				streamWriter3.WriteLine(k);
				streamWriter3.WriteLine(LandfallUnitDatabase.GetDatabase().CombatMoves[k].name);
				streamWriter3.WriteLine("");
			}
			streamWriter3.Close();
			StreamWriter streamWriter4 = File.CreateText(text4);
			for (int l = 0; l < LandfallUnitDatabase.GetDatabase().Icons.Count; l++)
			{
				streamWriter4.WriteLine(l);
				streamWriter4.WriteLine(LandfallUnitDatabase.GetDatabase().Icons[l].name);
				streamWriter4.WriteLine("");
			}
			streamWriter4.Close();
			StreamWriter streamWriter5 = File.CreateText(text5);
			// Counts only the projectile entries written, so it does not match the weapon index.
			int num = 0;
			for (int m = 0; m < LandfallUnitDatabase.GetDatabase().Weapons.Count; m++)
			{
				try
				{
					if ((bool)LandfallUnitDatabase.GetDatabase().Weapons[m].GetComponent<Weapon>().GetComponent<RangeWeapon>() && LandfallUnitDatabase.GetDatabase().Weapons[m].name != "Thrower_Crow")
					{
						streamWriter5.WriteLine(num);
						streamWriter5.WriteLine(LandfallUnitDatabase.GetDatabase().Weapons[m].GetComponent<Weapon>().GetComponent<RangeWeapon>().objectToSpawn.name);
						streamWriter5.WriteLine("");
						num++;
					}
				}
				catch (Exception ex)
				{
					streamWriter5.WriteLine(LandfallUnitDatabase.GetDatabase().Weapons[m].name);
					streamWriter5.WriteLine(ex);
				}
			}
			streamWriter5.Flush();
			streamWriter5.Close();
		}
		public static void AddUnitToFaction(UnitBlueprint unit, Icon unitIcon, string name, int factionId)
		{
			Faction faction = LandfallUnitDatabase.GetDatabase().Factions[factionId];
			// Name and icon change only when the unit is newly added.
			if (!faction.Units.Contains(unit))
			{
				unit.Entity.Name = name;
				unit.Entity.Icon = unitIcon;
				// The array is replaced by a copy with the unit appended.
				List<UnitBlueprint> list = faction.Units.ToList();
				list.Add(unit);
				faction.Units = list.ToArray();
			}
		}
		public static void CreateNewUnit(string name, string baseUnitID)
		{
			LandfallUnitDatabase database = LandfallUnitDatabase.GetDatabase();
			UnitBlueprint unitBlueprint2 = new UnitBlueprint(database.GetUnitByGUID(new Guid(baseUnitID)));
			unitBlueprint2.Entity.Name = name;
			// A duplicate name throws here, before the database is touched.
			dico.Add(unitBlueprint2.Entity.Name, unitBlueprint2);
			// Registers with the database only once per GUID.
			if (!unitsCreatedNames.Contains(unitBlueprint2.Entity.GUID))
			{
				unitsCreatedNames.Add(unitBlueprint2.Entity.GUID);
				database.AddUnitWithID(unitBlueprint2);
				database.Units.Add(unitBlueprint2);
			}
		}
	}
}
