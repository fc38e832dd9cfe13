using System;
using Landfall.TABS;
using UnityEngine;
using Xunit;

// The mod's caches are static and the database is one instance, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomUnits.Tests
{
	/// <summary>
	/// Each test starts as a new game session: a fresh scene and database, and empty caches.
	/// </summary>
	public abstract class Session
	{
		protected const string BaseID = "e255e083-7421-4353-9fbd-48435bf6e396";
		protected const string FireSnakeID = PlaceholderContent.FireSnakeID;
		protected readonly LandfallUnitDatabase database = PlaceholderContent.Load();
		protected Session()
		{
			CustomUnitMaker.dico.Clear();
			CustomUnitMaker.unitsCreatedGUIDs.Clear();
			CustomUnitMaker.unusedUnitsFoundWeapon.Clear();
			CustomUnitMaker.unusedUnitsFoundID.Clear();
		}
		protected UnitBlueprint Stock(string id) => database.GetUnitByGUID(new Guid(id));
		/// <summary>
		/// SetupCustomUnits, then RequiredVariables for the named unit, as the game calls them.
		/// </summary>
		protected UnitBlueprint CustomUnit(string name)
		{
			UnitMakerHelper.SetupCustomUnits();
			UnitBlueprint unit = CustomUnitMaker.dico[name];
			CustomUnitMaker.RequiredVariables(unit.Entity.ID);
			return unit;
		}
		protected GameObject Spawn(GameObject weapon) => PlaceholderContent.NewWeapon(database.Weapons.IndexOf(weapon));
	}
}
