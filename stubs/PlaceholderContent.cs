// The game's content as placeholders, shared by the example and the tests: lists long enough for
// every index the mod reads, and a stock unit for each GUID that the mod names.
using System;
using UnityEngine;

namespace Landfall.TABS
{
	public static class PlaceholderContent
	{
		public const string FireSnakeID = "ed36ab6e-c396-4272-ae65-bf852ff75fce";
		public const int UnitCount = 56;
		private static readonly string[] namedIDs =
		{
			"e255e083-7421-4353-9fbd-48435bf6e396", "d1d75ab7-409f-4c39-b391-732529e1ff33", "6d89b150-3bd8-40b0-98eb-02ff66ee29a5",
			FireSnakeID, "6311a5fa-8a01-42b6-828b-e9dc62e4f7c6", "8f70b9ae-dc45-47c5-954e-22a415c747df",
			"fab949d9-af69-4bb0-be55-8452318c4fc4", "8f4d6831-f796-4bbe-b681-3bed18cfddc5", "3b783180-e117-45ff-933e-5a3094cc5113",
			"9f3fb46d-07d9-43ba-ab54-aa401aa88d5e", "2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1", "8a142dd0-45a8-43a8-99b2-9d87c1518cc6",
			"acf22d38-c3c6-4461-8cd4-92f80aec8bf1", "f27c9404-4d2e-4c30-94c9-c0c8fcd0f92e", "02e63eb6-a1eb-4c34-80f7-e0c33a2bd974"
		};
		/// <summary>
		/// Starts a new scene with a fresh database, the one that GetDatabase returns from now on.
		/// Weapons 14, 28 and 42 ("Thrower_Crow") are ranged, the others melee. Stock unit i holds
		/// weapon i % 50, apart from the last, "Spear God", which holds weapon 28.
		/// </summary>
		public static LandfallUnitDatabase Load()
		{
			Engine.NewScene();
			LandfallUnitDatabase database = new LandfallUnitDatabase();
			LandfallUnitDatabase.current = database;
			for (int i = 0; i <= 52; i++)
			{
				database.Weapons.Add(NewWeapon(i));
			}
			for (int i = 0; i <= 20; i++)
			{
				database.CombatMoves.Add(new GameObject("Move " + i));
			}
			for (int i = 0; i <= 204; i++)
			{
				database.CharacterProps.Add(new GameObject("Prop " + i));
			}
			for (int i = 0; i <= 833; i++)
			{
				database.Icons.Add(new Icon { name = "Icon " + i });
			}
			for (int i = 0; i <= 7; i++)
			{
				database.Factions.Add(new Faction { Entity = { Name = "Faction " + i } });
			}
			for (int i = 0; i < UnitCount; i++)
			{
				string id = i < namedIDs.Length ? namedIDs[i] : $"00000000-0000-0000-0000-{i:D12}";
				string name = id == FireSnakeID ? "Fire Snake" : i == UnitCount - 1 ? "Spear God" : "Stock unit " + i;
				UnitBlueprint unit = new UnitBlueprint
				{
					Entity = { Name = name, GUID = new Guid(id), Icon = database.Icons[i] },
					RightWeapon = database.Weapons[i == UnitCount - 1 ? 28 : i % 50],
					m_props = new[] { database.CharacterProps[i] },
					forceCost = 100 + i,
					health = 1000f + i,
					vocalRef = "Stock Attack Vocals/" + name,
					deathRef = "Stock Death Vocals/" + name
				};
				database.AddUnitWithID(unit);
				database.Units.Add(unit);
			}
			return database;
		}
		/// <summary>
		/// A fresh instance of weapon i, as the game spawns one into a unit's hand.
		/// </summary>
		public static GameObject NewWeapon(int i)
		{
			bool ranged = i > 0 && i % 14 == 0;
			GameObject weapon = new GameObject(i == 42 ? "Thrower_Crow" : "Weapon " + i);
			weapon.AddComponent<Weapon>().maxRange = ranged ? 60f : 3f;
			if (ranged)
			{
				weapon.AddComponent<RangeWeapon>().objectToSpawn = new GameObject("Projectile " + i);
			}
			else
			{
				weapon.AddComponent<MeleeWeapon>();
				weapon.AddComponent<CollisionWeapon>().damage = 100f;
			}
			return weapon;
		}
	}
}
