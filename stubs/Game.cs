// Stand-in for the game that loads the mod, which can't be had here: only the members that the
// mod, the example and the tests use. What the game does behind them (moving, fighting, blinking,
// dying) is not rebuilt.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataHandler : MonoBehaviour
{
	public float cantFallForSeconds;
	public float immunityForSeconds;
	public GameObject head;
}

namespace TFBGames
{
	public class HoldingHandler
	{
		public enum HandType
		{
			Primary,
			Left
		}
	}
}

namespace Landfall.TABS
{
	public class DatabaseEntity
	{
		public string Name;
		public Guid GUID = Guid.NewGuid();
		public Icon Icon;
		public string ID => GUID.ToString();
	}
	public class Icon : UnityEngine.Object
	{
	}
	public class Faction
	{
		public DatabaseEntity Entity = new DatabaseEntity();
		public UnitBlueprint[] Units = new UnitBlueprint[0];
	}
	public class UnitBlueprint : UnityEngine.Object
	{
		public DatabaseEntity Entity = new DatabaseEntity();
		public GameObject RightWeapon;
		public GameObject LeftWeapon;
		public GameObject[] objectsToSpawnAsChildren;
		public GameObject[] m_props;
		public UnitBlueprint[] Riders;
		public bool doneClothing;
		public int forceCost;
		public float health;
		public float minSizeRandom = 1f;
		public float maxSizeRandom = 1f;
		public string vocalRef;
		public string deathRef;
		public bool walkBackwardsWhenInRange;
		public bool holdinigWithTwoHands;
		public bool screamWhenAttack;
		public bool excludeFromWinCondition;
		public float balanceMultiplier = 1f;
		public float balanceForceMultiplier = 1f;
		public float movementSpeedMuiltiplier = 1f;
		public float animationMultiplier = 1f;
		public float targetingPriorityMultiplier = 1f;
		public string Name => Entity.Name;
		public UnitBlueprint()
		{
		}
		/// <summary>
		/// A copy of the stats under an entity of its own, with a new GUID.
		/// </summary>
		public UnitBlueprint(UnitBlueprint original)
		{
			foreach (var field in typeof(UnitBlueprint).GetFields())
			{
				field.SetValue(this, field.GetValue(original));
			}
			Entity = new DatabaseEntity { Name = original.Entity.Name, Icon = original.Entity.Icon };
		}
	}
	public class LandfallUnitDatabase
	{
		internal static LandfallUnitDatabase current;
		private readonly Dictionary<Guid, UnitBlueprint> unitsByGUID = new Dictionary<Guid, UnitBlueprint>();
		public List<UnitBlueprint> Units = new List<UnitBlueprint>();
		public List<GameObject> Weapons = new List<GameObject>();
		public List<GameObject> CombatMoves = new List<GameObject>();
		public List<GameObject> UnitBases = new List<GameObject>();
		public List<GameObject> CharacterProps = new List<GameObject>();
		public List<Icon> Icons = new List<Icon>();
		public List<Faction> Factions = new List<Faction>();
		public static LandfallUnitDatabase GetDatabase() => current;
		public UnitBlueprint GetUnitByGUID(Guid guid) => unitsByGUID.TryGetValue(guid, out UnitBlueprint unit) ? unit : null;
		public void AddUnitWithID(UnitBlueprint unit) => unitsByGUID[unit.Entity.GUID] = unit;
	}
	public class Unit : MonoBehaviour
	{
		public DataHandler data;
	}
	public class Weapon : MonoBehaviour
	{
		public float maxRange;
		public float internalCooldown = 1f;
		public AttackEffect[] attackEffects = new AttackEffect[0];
	}
	public class RangeWeapon : MonoBehaviour
	{
		public GameObject objectToSpawn;
		public int numberOfObjects = 1;
		public float spread;
	}
	public class MeleeWeapon : MonoBehaviour
	{
	}
	public class CollisionWeapon : MonoBehaviour
	{
		public float damage;
	}
	public class AttackEffect : MonoBehaviour
	{
	}
	public class BlinkDagger : AttackEffect
	{
	}
	public class KillAfterSeconds : MonoBehaviour
	{
	}
}
