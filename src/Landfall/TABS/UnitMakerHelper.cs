/*
 * Customizes units by their display name. NewUnitStats rewrites a UnitBlueprint's stats, weapons,
 * child combat moves, clothes, voices and faction entry. EditUnitWeapon, EditUnitCombatMove and
 * EventsAfterSpawn then adjust the spawned weapon, move and unit objects for the same names.
 * SetupCustomUnits renames faction 7 and asks CustomUnitMaker to create new units from a name and
 * a base GUID, and every AddUnitToFaction call here also passes 7. Names are compared with exact,
 * case-sensitive string equality, so a name spelled differently in two places makes the edits for
 * it silently do nothing.
 */
using System;
using Landfall.TABS;
using System.Collections.Generic;
using TFBGames;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Landfall.TABS
{
    /// <summary>
    /// Holds only static methods and no fields. Nothing is kept between calls except what lives in
    /// the database, in CustomUnitMaker and in the blueprints passed in.
    /// </summary>
    public class UnitMakerHelper
    {
        /// <summary>
        /// Changes the given blueprint in place according to its Entity.Name, and a name with no
        /// block leaves it unchanged. Each block is a separate if with no else, but the names are
        /// distinct, so at most one block runs per call. The lists are indexed directly, so they
        /// must be long enough for the block that runs, or List indexing throws
        /// ArgumentOutOfRangeException. The highest indices used anywhere are 52 for weapons, 20
        /// for combat moves and 204 for clothes. The id parameter is read only by the Fire Snake,
        /// bull rider and very fast dragon blocks.
        /// </summary>
        public static void NewUnitStats(string id, UnitBlueprint unit, List<GameObject> weapons, List<GameObject> combatMoves,
            List<GameObject> unitBases, List<GameObject> clothes, LandfallUnitDatabase database)
        {
            // Puts the same weapon prefab in both hands and adds two child combat moves. With a
            // min of 1.5 and a max of 1.8, the size is drawn somewhere between those two values.
            if (unit.Entity.Name == "Summoner")
            {
                unit.RightWeapon = weapons[11];
                unit.LeftWeapon = weapons[11];
                unit.walkBackwardsWhenInRange = false;
                // The array is replaced, not appended to, so any child objects the base blueprint
                // carried are dropped. The same holds in every block that assigns
                // objectsToSpawnAsChildren.
                unit.objectsToSpawnAsChildren = new List<GameObject>()
                    { combatMoves[2], combatMoves[17] }.ToArray();
                unit.forceCost = 6500;
                unit.health = 700;
                unit.maxSizeRandom = 1.8f;
                unit.minSizeRandom = 1.5f;
                unit.vocalRef = "Farmer Attack Vocals/Scarecrow";
                unit.deathRef = "Farmer Death Vocals/Scarecrow";
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[73], clothes[75], clothes[43], clothes[31], clothes[44] }, null, unit);
                // The faction icon is not stored here; it is read from the blueprint found by this
                // GUID at the moment the block runs.
                CustomUnitMaker.AddUnitToFaction(unit, database.GetUnitByGUID(new Guid("6311a5fa-8a01-42b6-828b-e9dc62e4f7c6")).Entity.Icon, unit.Entity.Name, 7);
            }

            // One-handed weapons[17], the same prefab used by Blinker Master, Flag Bearer and
            // Aztec Sacrifice. Only the per-name blocks in EditUnitWeapon decide which of these
            // units also gets a BlinkDagger.
            if (unit.Entity.Name == "Blinker")
            {
                unit.RightWeapon = weapons[17];
                unit.holdinigWithTwoHands = false;
                unit.walkBackwardsWhenInRange = false;
                unit.balanceMultiplier = 1000;
                unit.balanceForceMultiplier = 5f;
                unit.forceCost = 1000;
                unit.health = 600;
                unit.vocalRef = "Viking Attack Vocals/Headbutter";
                unit.deathRef = "Viking Death Vocals/Headbutter";
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[0] }.ToArray();
                // This line holds two statements, the clothes assignment and the faction
                // registration. Icon 686 is shared with Blinker Master and Aztec Sacrifice.
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[38], clothes[34], clothes[36], clothes[35] }, null, unit);            CustomUnitMaker.AddUnitToFaction(unit, database.Icons[686], unit.Entity.Name, 7);
            }

            // Holds weapons[17] in both hands. Because EditUnitWeapon's Blinker Master block does
            // not test the hand, both copies get the smaller scale, the fivefold range and a
            // BlinkDagger.
            if (unit.Entity.Name == "Blinker Master")
            {
                unit.RightWeapon = weapons[17];
                unit.LeftWeapon = weapons[17];
                // A min and max only 0.001 apart pin the size at about 1.25. Hay Basher, Bonsai,
                // Fire Snake and the two rider units use the same near-fixed pattern with a 0.01
                // or 0.001 gap.
                unit.maxSizeRandom = 1.251f;
                unit.minSizeRandom = 1.25f;
                unit.movementSpeedMuiltiplier = 2f;
                unit.holdinigWithTwoHands = false;
                unit.walkBackwardsWhenInRange = false;
                unit.balanceMultiplier = 1000;
                unit.forceCost = 2500;
                unit.health = 1000;
                unit.vocalRef = "Viking Attack Vocals/Headbutter";
                unit.deathRef = "Viking Death Vocals/Headbutter";
                // Three child moves; index 0 is shared with Blinker, and 20 and 0 together are
                // also given to Spear God.
                unit.objectsToSpawnAsChildren =
                    new List<GameObject>() { combatMoves[0], combatMoves[20], combatMoves[4] }.ToArray();
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[38], clothes[34], clothes[36], clothes[35], clothes[180] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[686], unit.Entity.Name, 7);
            }

            // weapons[52] here is enlarged to (4, 2, 4) and gets double range in EditUnitWeapon.
            // The same prefab is held by Tepoztopilli, but it is scaled differently there because
            // the edits are keyed by unit name.
            if (unit.Entity.Name == "Hay Basher")
            {
                unit.RightWeapon = weapons[52];

                unit.walkBackwardsWhenInRange = true;
                unit.balanceMultiplier = 1000;

                unit.forceCost = 1200;
                unit.health = 300;
                unit.maxSizeRandom = 1.51f;
                unit.minSizeRandom = 1.5f;
                unit.vocalRef = "Viking Attack Vocals/Jarl";
                unit.deathRef = "Viking Death Vocals/Jarl";
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[8] }.ToArray();
                CustomUnitMaker.SetClothes(new List<GameObject>()
                {
                    clothes[11], clothes[36]
                }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.GetUnitByGUID(new Guid("8f70b9ae-dc45-47c5-954e-22a415c747df")).Entity.Icon, unit.Entity.Name, 7);
            }

            // weapons[48] is shared with Homeless Ecologist. Bonsai's copy is halved in scale and
            // range in EditUnitWeapon, while the Ecologist's copy is set to a fixed 0.55.
            if (unit.Entity.Name == "Bonsai")
            {
                unit.forceCost = 3000;
                unit.health = 650;
                unit.maxSizeRandom = 1.71f;
                unit.minSizeRandom = 1.7f;
                unit.vocalRef = "Ancient Attack Vocals/Minotaur";
                unit.deathRef = "Ancient Death Vocals/Minotaur";
                unit.balanceMultiplier = 1000;
                unit.walkBackwardsWhenInRange = false;
                unit.RightWeapon = weapons[48];
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[6] }.ToArray();
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[146], clothes[147], clothes[202], clothes[203], clothes[204] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.GetUnitByGUID(new Guid("fab949d9-af69-4bb0-be55-8452318c4fc4")).Entity.Icon, unit.Entity.Name, 7);
            }

            // weapons[40] is shrunk to zero scale in EditUnitWeapon, so this unit's weapon has no
            // visible size.
            if (unit.Entity.Name == "Shouter")
            {
                unit.screamWhenAttack = true;
                unit.forceCost = 300;
                unit.health = 650;
                unit.balanceMultiplier = 1000;
                unit.walkBackwardsWhenInRange = true;
                unit.holdinigWithTwoHands = false;
                unit.RightWeapon = weapons[40];
                // Both voice fields come from one blueprint, looked up twice by the same GUID. The
                // values are copied when this runs, so later changes to that blueprint are not
                // picked up.
                unit.vocalRef = database.GetUnitByGUID(new Guid("8f4d6831-f796-4bbe-b681-3bed18cfddc5")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("8f4d6831-f796-4bbe-b681-3bed18cfddc5")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[129], clothes[130], clothes[118] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.GetUnitByGUID(new Guid("3b783180-e117-45ff-933e-5a3094cc5113")).Entity.Icon, unit.Entity.Name, 7);
            }

            // Health is not set, so this unit keeps whatever value the base blueprint had. Its
            // weapon's range is set to a fixed 300 in EditUnitWeapon.
            if (unit.Entity.Name == "Guerrilla")
            {
                unit.forceCost = 310;
                unit.walkBackwardsWhenInRange = false;
                unit.RightWeapon = weapons[14];
                unit.vocalRef = "Misc Attack Vocals/Peasant";
                unit.deathRef = "Misc Death Vocals/Peasant";
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[145], clothes[193], clothes[34] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[749], unit.Entity.Name, 7);
            }

            // weapons[23] is also used by Pikeman. Here it is held one-handed and left at its
            // prefab scale, while Pikeman's copy is stretched along z.
            if (unit.Entity.Name == "Fencer")
            {
                unit.forceCost = 220;
                unit.walkBackwardsWhenInRange = false;
                unit.holdinigWithTwoHands = false;
                unit.RightWeapon = weapons[23];
                unit.health = 130f;
                unit.vocalRef = "Farmer Attack Vocals/Halfling";
                unit.deathRef = "Farmer Death Vocals/Halfling";
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[4] }.ToArray();
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[165], clothes[193], clothes[45], clothes[34], clothes[119] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[708], unit.Entity.Name, 7);
            }

            // Same weapon as Fencer, but held with two hands. The movement multiplier of 1 resets
            // any value inherited from the base blueprint.
            if (unit.Entity.Name == "Pikeman")
            {
                unit.forceCost = 250;
                unit.walkBackwardsWhenInRange = false;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[23];
                unit.movementSpeedMuiltiplier = 1f;
                unit.health = 120;
                unit.vocalRef = "Misc Attack Vocals/Peasant";
                unit.deathRef = "Misc Death Vocals/Peasant";
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[16] }.ToArray();
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[166], clothes[195], clothes[34] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[833], unit.Entity.Name, 7);
            }

            // Uses the same clothes and icon 833 as Pikeman, but a different weapon, weapons[43].
            if (unit.Entity.Name == "Definitely not a working Mace")
            {
                unit.forceCost = 150;
                unit.walkBackwardsWhenInRange = false;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[43];
                unit.health = 90;
                unit.vocalRef = "Misc Attack Vocals/Peasant";
                unit.deathRef = "Misc Death Vocals/Peasant";
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[166], clothes[195], clothes[34] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[833], unit.Entity.Name, 7);
            }

            // Shares weapons[17] with Blinker, but EditUnitWeapon gives this copy only a new
            // scale, cooldown and range, with no BlinkDagger.
            if (unit.Entity.Name == "Flag Bearer")
            {
                unit.forceCost = 190;
                unit.walkBackwardsWhenInRange = false;
                unit.holdinigWithTwoHands = false;
                unit.RightWeapon = weapons[17];
                unit.health = 90;
                unit.vocalRef = "Misc Attack Vocals/Peasant";
                unit.deathRef = "Misc Death Vocals/Peasant";
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[166], clothes[180], clothes[195], clothes[34] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[773], unit.Entity.Name, 7);
            }

            // Voices are copied from the same GUID as Tepoztopilli, Aztec Sacrifice and
            // Macuahuitl.
            if (unit.Entity.Name == "Blowdarter")
            {
                unit.forceCost = 230;
                unit.walkBackwardsWhenInRange = false;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[28];
                unit.health = 50f;
                unit.vocalRef = database.GetUnitByGUID(new Guid("9f3fb46d-07d9-43ba-ab54-aa401aa88d5e")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("9f3fb46d-07d9-43ba-ab54-aa401aa88d5e")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[166], clothes[46] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[750], unit.Entity.Name, 7);
            }

            // Holds weapons[0] in the right hand; EditUnitWeapon cuts its damage to 70 percent for
            // the Primary hand only.
            if (unit.Entity.Name == "Rioter")
            {
                unit.forceCost = 100;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[0];
                unit.health = 70;
                unit.movementSpeedMuiltiplier = 1.3f;
                unit.vocalRef = database.GetUnitByGUID(new Guid("2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[166], clothes[34], clothes[193] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[691], unit.Entity.Name, 7);
            }

            // weapons[0] sits in the left hand here. That is why the matching 70 percent damage
            // cut in EditUnitWeapon tests HandType.Left for this name, not Primary.
            if (unit.Entity.Name == "Riot Police")
            {
                unit.forceCost = 120;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[20];
                unit.LeftWeapon = weapons[0];
                unit.health = 100;
                unit.movementSpeedMuiltiplier = 0.63f;
                unit.vocalRef = database.GetUnitByGUID(new Guid("2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[166], clothes[34], clothes[43] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[691], unit.Entity.Name, 7);
            }

            // The right hand holds weapons[52] and the left holds weapons[29]. Macuahuitl uses the
            // same left weapon, and EditUnitWeapon scales each hand separately.
            if (unit.Entity.Name == "Tepoztopilli")
            {
                unit.forceCost = 170;
                unit.walkBackwardsWhenInRange = true;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[52];
                unit.LeftWeapon = weapons[29];
                unit.health = 100;
                unit.vocalRef = database.GetUnitByGUID(new Guid("9f3fb46d-07d9-43ba-ab54-aa401aa88d5e")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("9f3fb46d-07d9-43ba-ab54-aa401aa88d5e")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[166], clothes[46] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[721], unit.Entity.Name, 7);
            }

            // weapons[17] gets a BlinkDagger and a shorter range in EditUnitWeapon. Icon 686 is
            // the one used by the two Blinker units.
            if (unit.Entity.Name == "Aztec Sacrifice")
            {
                unit.forceCost = 450;
                unit.walkBackwardsWhenInRange = true;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[17];
                unit.health = 350;
                unit.vocalRef = database.GetUnitByGUID(new Guid("9f3fb46d-07d9-43ba-ab54-aa401aa88d5e")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("9f3fb46d-07d9-43ba-ab54-aa401aa88d5e")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[83], clothes[146], clothes[147], clothes[46] },null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[686], unit.Entity.Name, 7);
            }

            // Movement is slowed to 0.43 while animationMultiplier is set on its own, so walking
            // speed and animation speed are tuned separately.
            if (unit.Entity.Name == "Lumberjack")
            {
                unit.forceCost = 180;
                unit.walkBackwardsWhenInRange = false;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[30];
                unit.health = 120;
                unit.movementSpeedMuiltiplier = 0.43f;
                unit.animationMultiplier = 2.324556f;
                unit.vocalRef = database.GetUnitByGUID(new Guid("2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[173], clothes[39], clothes[34] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[687], unit.Entity.Name, 7);
            }

            // Two-handed weapons[31]; EditUnitWeapon makes it larger, with a fixed scale of (1.2,
            // 2.47, 1.2).
            if (unit.Entity.Name == "Halberd")
            {
                unit.forceCost = 230;
                unit.walkBackwardsWhenInRange = true;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[31];
                unit.health = 80;
                unit.vocalRef = database.GetUnitByGUID(new Guid("2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("2c2e9a0b-cae7-40e7-9f0c-26d13deb96d1")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>(){clothes[173], clothes[52],clothes[53],clothes[58]}, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[716], unit.Entity.Name, 7);
            }

            // weapons[0] in the right hand and weapons[29] in the left. EditUnitWeapon gives the
            // Primary hand its own scale and cooldown, and gives the Left hand a uniform 0.8.
            if (unit.Entity.Name == "Macuahuitl")
            {
                unit.forceCost = 150;
                unit.walkBackwardsWhenInRange = true;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = weapons[0];
                unit.LeftWeapon = weapons[29];
                unit.health = 100;
                unit.vocalRef = database.GetUnitByGUID(new Guid("9f3fb46d-07d9-43ba-ab54-aa401aa88d5e")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("9f3fb46d-07d9-43ba-ab54-aa401aa88d5e")).deathRef;
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[166], clothes[46] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[691], unit.Entity.Name, 7);
            }

            // Same clothes and icon 717 as Cardboard Boxman; weapons[48] is set to a fixed 0.55
            // scale in EditUnitWeapon.
            if (unit.Entity.Name == "Homeless Ecologist")
            {
                unit.forceCost = 150;
                unit.walkBackwardsWhenInRange = false;
                unit.holdinigWithTwoHands = false;
                unit.RightWeapon = weapons[48];
                unit.health = 90f;
                unit.vocalRef = "Misc Attack Vocals/Peasant";
                unit.deathRef = "Misc Death Vocals/Peasant";
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[200], clothes[195], clothes[34] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[717], unit.Entity.Name, 7);
            }
            
            // combatMoves[8] is the same child move given to Hay Basher.
            if (unit.Entity.Name == "Cardboard Boxman")
            {
                unit.forceCost = 90;
                unit.walkBackwardsWhenInRange = false;
                unit.RightWeapon = weapons[8];
                unit.holdinigWithTwoHands = false;
                unit.health = 45f;
                unit.vocalRef = "Misc Attack Vocals/Peasant";
                unit.deathRef = "Misc Death Vocals/Peasant";
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[8] }.ToArray();
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[200], clothes[195], clothes[34] }, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[717], unit.Entity.Name, 7);
            }

            // Health and walkBackwardsWhenInRange are left as the base blueprint had them. The
            // bull rider block reads this unit's entry from CustomUnitMaker.dico under the same
            // "Hoe" key.
            if (unit.Entity.Name == "Hoe")
            {
                unit.forceCost = 390;
                unit.RightWeapon = weapons[10];
                unit.holdinigWithTwoHands = true;
                unit.vocalRef = "Misc Attack Vocals/Peasant";
                unit.deathRef = "Misc Death Vocals/Peasant";
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[39], clothes[166], clothes[34], clothes[31]}, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[714], unit.Entity.Name, 7);
            }

            // m_props and RightWeapon are both set to null, so the blueprint carries no right-hand
            // weapon or props, and EditUnitWeapon has no block for this name.
            if (unit.Entity.Name == "rice farmer")
            {
                unit.forceCost = 60;
                unit.walkBackwardsWhenInRange = false;
                unit.m_props = null;
                unit.RightWeapon = null;
                unit.vocalRef = "Misc Attack Vocals/Peasant";
                unit.deathRef = "Misc Death Vocals/Peasant";
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[39], clothes[193], clothes[34]}, null, unit);
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[714], unit.Entity.Name, 7);
            }

            // Skipped when id equals this exact GUID string, and the comparison is ordinal, so a
            // differently formatted GUID string would not match. EventsAfterSpawn and
            // EditUnitCombatMove use the same name-and-id test, so all three conditions must be
            // changed together.
            if (unit.Entity.Name == "Fire Snake" && id != "ed36ab6e-c396-4272-ae65-bf852ff75fce")
            {
                unit.forceCost = 800;
                // The targeting priority is copied from the blueprint with GUID e255e083…, the
                // same base GUID that SetupCustomUnits uses for fifteen of its units.
                unit.targetingPriorityMultiplier = database.GetUnitByGUID(new Guid("e255e083-7421-4353-9fbd-48435bf6e396")).targetingPriorityMultiplier;
                unit.vocalRef = database.GetUnitByGUID(new Guid("ed36ab6e-c396-4272-ae65-bf852ff75fce")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("ed36ab6e-c396-4272-ae65-bf852ff75fce")).deathRef;
                unit.excludeFromWinCondition = false;
                unit.maxSizeRandom = 2.71f;
                unit.minSizeRandom = 2.7f;
                // Health is scaled rather than set, so the result depends on the incoming value;
                // for example, 400 becomes 600.
                unit.health *= 1.5f;
                // combatMoves[5] is also the only child move of very fast dragon.
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[5] }.ToArray();
                CustomUnitMaker.AddUnitToFaction(unit, database.GetUnitByGUID(new Guid("d1d75ab7-409f-4c39-b391-732529e1ff33")).Entity.Icon, unit.Entity.Name, 7);
            }
            
            // The excluded id is the same GUID that SetupCustomUnits passes when creating "bull
            // rider", and it is also the blueprint whose voices are copied below.
            if (unit.Entity.Name == "bull rider" && id != "6d89b150-3bd8-40b0-98eb-02ff66ee29a5")
            {
                unit.health =  1000f;
                unit.forceCost = 1400;
                unit.maxSizeRandom = 0.951f;
                unit.minSizeRandom = 0.95f;
                unit.movementSpeedMuiltiplier = 1.7f;
                unit.walkBackwardsWhenInRange = true;
                // Riders receives a one-element list holding the blueprint stored in
                // CustomUnitMaker.dico under "Hoe".
                CustomUnitMaker.Riders(new List<UnitBlueprint>() { CustomUnitMaker.dico["Hoe"] }, unit);
                unit.vocalRef = database.GetUnitByGUID(new Guid("6d89b150-3bd8-40b0-98eb-02ff66ee29a5")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("6d89b150-3bd8-40b0-98eb-02ff66ee29a5")).deathRef;
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[733], unit.Entity.Name, 7);
            }

            // The excluded id matches the base GUID SetupCustomUnits uses for this name. Movement
            // is 2.6 times the normal rate, compared with 1.7 for bull rider.
            if (unit.Entity.Name == "very fast dragon" && id != "d1d75ab7-409f-4c39-b391-732529e1ff33")
            {
                unit.health =  1000f;
                unit.forceCost = 1400;
                unit.maxSizeRandom = 0.951f;
                unit.minSizeRandom = 0.95f;
                unit.movementSpeedMuiltiplier = 2.6f;
                unit.walkBackwardsWhenInRange = true;
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[5] }.ToArray();
                // The list holds four lookups of the same GUID, so Riders is given four entries
                // that all come from one blueprint.
                CustomUnitMaker.Riders(new List<UnitBlueprint>() { database.GetUnitByGUID(new Guid("8a142dd0-45a8-43a8-99b2-9d87c1518cc6")),
                    database.GetUnitByGUID(new Guid("8a142dd0-45a8-43a8-99b2-9d87c1518cc6")), database.GetUnitByGUID(new Guid("8a142dd0-45a8-43a8-99b2-9d87c1518cc6")), database.GetUnitByGUID(new Guid("8a142dd0-45a8-43a8-99b2-9d87c1518cc6")) }, unit);
                unit.vocalRef = database.GetUnitByGUID(new Guid("acf22d38-c3c6-4461-8cd4-92f80aec8bf1")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("acf22d38-c3c6-4461-8cd4-92f80aec8bf1")).deathRef;
                CustomUnitMaker.AddUnitToFaction(unit, database.Icons[705], unit.Entity.Name, 7);
            }

            // Spear God is also handled elsewhere: EditUnitWeapon multiplies its weapon range by
            // five and sets 15 projectiles, EditCrowUnit never picks it, and
            // EditProjectileObjectTypeToObject returns 25 for it.
            if (unit.Entity.Name == "Spear God")
            {
                unit.screamWhenAttack = true;
                unit.forceCost = 10000;
                unit.objectsToSpawnAsChildren = new List<GameObject>() { combatMoves[0], combatMoves[20] }.ToArray();
                CustomUnitMaker.SetClothes(new List<GameObject>() { clothes[90], clothes[81], clothes[55], clothes[56], 
                    clothes[29], clothes[85], clothes[59], }, null, unit);
                // The voices and the faction icon below come from two different GUIDs.
                unit.vocalRef = database.GetUnitByGUID(new Guid("f27c9404-4d2e-4c30-94c9-c0c8fcd0f92e")).vocalRef;
                unit.deathRef = database.GetUnitByGUID(new Guid("f27c9404-4d2e-4c30-94c9-c0c8fcd0f92e")).deathRef;
                unit.health = 300;
                CustomUnitMaker.AddUnitToFaction(unit, database.GetUnitByGUID(new Guid("02e63eb6-a1eb-4c34-80f7-e0c33a2bd974")).Entity.Icon, unit.Entity.Name, 7);
            }
        }

        /// <summary>
        /// Runs on each spawned unit object.
        /// </summary>
        public static void EventsAfterSpawn(GameObject unitObject, UnitBlueprint unit, string id)
        {
            // Uses the same name-and-id test as NewUnitStats. GetComponent returns null when the
            // component is missing, and setting enabled on that fails, so a spawned Fire Snake
            // object must carry KillAfterSeconds.
            if (unit.Entity.Name == "Fire Snake" && id != "ed36ab6e-c396-4272-ae65-bf852ff75fce")
            {
                unitObject.GetComponent<KillAfterSeconds>().enabled = false;
            }
        }
        
        /// <summary>
        /// Requests 17 new units through CustomUnitMaker. Fifteen share base GUID e255e083…, and
        /// the two rider units use their own bases. Each name string must match the checks in
        /// NewUnitStats and EditUnitWeapon exactly for those edits to apply.
        /// </summary>
        public static void SetupCustomUnits()
        {
            var database = LandfallUnitDatabase.GetDatabase();
            // Index 7 is the same faction index that every AddUnitToFaction call in NewUnitStats
            // passes.
            database.Factions[7].Entity.Name = "literally anything you would imagine";
            CustomUnitMaker.CreateNewUnit("Fencer", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Cardboard Boxman", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Homeless Ecologist", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Flag Bearer", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Definitely not a working Mace", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Pikeman", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Hoe", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Tepoztopilli", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Lumberjack", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Macuahuitl", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Halberd", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Blowdarter", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Rioter", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Riot Police", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("Aztec Sacrifice", "e255e083-7421-4353-9fbd-48435bf6e396");
            CustomUnitMaker.CreateNewUnit("very fast dragon", "d1d75ab7-409f-4c39-b391-732529e1ff33");
            CustomUnitMaker.CreateNewUnit("bull rider", "6d89b150-3bd8-40b0-98eb-02ff66ee29a5");
        }

        /// <summary>
        /// Moves the combat move object to the world position of the unit's head. It reads the Unit
        /// component on unitObject, so that component and its data.head must be present.
        /// </summary>
        public static void EditUnitCombatMove(string id, GameObject move, UnitBlueprint unit, GameObject unitObject, LandfallUnitDatabase database)
        {
            if (unit.Entity.Name == "Fire Snake" && id != "ed36ab6e-c396-4272-ae65-bf852ff75fce")
            {
                move.transform.position = unitObject.GetComponent<Unit>().data.head.transform.position;
            }
        }
        
        /// <summary>
        /// For units whose parent is named Summoner, returns a random blueprint from database.Units
        /// instead of the passed unit; any other parent gets the passed unit back unchanged.
        /// </summary>
        public static UnitBlueprint EditCrowUnit(UnitBlueprint unit, string id, string parentId, UnitBlueprint parentUnit, LandfallUnitDatabase database)
        {
            if (parentUnit.Entity.Name == "Summoner")
            {
                // Unity's integer Random.Range excludes its maximum, so r lies in 0 to Count - 1;
                // with 100 units, for example, r is between 0 and 99.
                var r = Random.Range(0, database.Units.Count);
                // Indices 46 and 52 and any unit named Spear God are rerolled. The loop ends only
                // once an allowed index is drawn, so the list must hold at least one unit outside
                // these exclusions.
                while (r == 46 || r == 52 || database.Units[r].Entity.Name == "Spear God")
                {
                    r = Random.Range(0, database.Units.Count);
                }

                return database.Units[r];
            }

            return unit;
        }
        
        /// <summary>
        /// Returns the "Peasant" entry of CustomUnitMaker.dico only when parentId equals this exact
        /// literal string; every other case returns null.
        /// </summary>
        public static UnitBlueprint EditProjectileObjectType(GameObject obj, string parentId, UnitBlueprint parentUnit, LandfallUnitDatabase database)
        {
            if (parentId == "hello fellow gamers")
            {
                return CustomUnitMaker.dico["Peasant"];
            }

            return null;
        }

        /// <summary>
        /// Returns 25 when the parent is named Spear God and -1 for every other parent.
        /// </summary>
        public static int EditProjectileObjectTypeToObject(GameObject obj, string parentId, UnitBlueprint parentUnit, LandfallUnitDatabase database)
        {
            if (parentUnit.Entity.Name == "Spear God")
            {
                return 25;
            }

            return -1;
        }
        
        /// <summary>
        /// Called with one weapon at a time and the hand holding it. Blocks that do not test
        /// handType apply to every weapon the unit holds, and blocks that test it skip other hands.
        /// A block that assigns new Vector3 replaces the prefab's scale outright, while one using
        /// *= or /= scales whatever value it finds.
        /// </summary>
        public static void EditUnitWeapon(string id, GameObject weapon, UnitBlueprint unit, HoldingHandler.HandType handType, LandfallUnitDatabase database)
        {
            if (unit.Entity.Name == "Spear God")
            {
                // Range is multiplied, not set; for example, 10 becomes 50.
                weapon.GetComponent<Weapon>().maxRange = weapon.GetComponent<Weapon>().maxRange * 5f;
                // Component.GetComponent searches the same GameObject, so this chain reads the
                // RangeWeapon that sits beside the Weapon. Both components must be on the weapon
                // object.
                weapon.GetComponent<Weapon>().GetComponent<RangeWeapon>().numberOfObjects = 15;
                weapon.GetComponent<Weapon>().GetComponent<RangeWeapon>().spread = 2;
            }
            if (unit.Entity.Name == "Pikeman")
            {
                // An absolute scale that stretches only the z axis, to three times the unit value.
                weapon.transform.localScale = new Vector3(1, 1, 3);
            }
            if (unit.Entity.Name == "Hoe")
            {
                weapon.transform.localScale = new Vector3(0.7f, 1.43f, 0.76f);
            }
            if (unit.Entity.Name == "Definitely not a working Mace")
            {
                weapon.transform.localScale = weapon.transform.localScale * 1.2f;
                weapon.transform.localScale = new Vector3(1, 2.7f, 1);
                // Range is divided by 1.5; for example, 6 becomes 4.
                weapon.GetComponent<Weapon>().maxRange = weapon.GetComponent<Weapon>().maxRange / 1.5f;
            }
            if (unit.Entity.Name == "Flag Bearer")
            {
                weapon.transform.localScale = weapon.transform.localScale * 1.2f;
                weapon.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                // Cooldown is fixed at 0.3, and the following line cuts range by a factor of 1.5,
                // the same as the Mace block.
                weapon.GetComponent<Weapon>().internalCooldown = 0.3f;
                weapon.GetComponent<Weapon>().maxRange = weapon.GetComponent<Weapon>().maxRange / 1.5f;
            }

            // Sets absolute values for range, scale and cooldown, so the prefab's own range has no
            // effect for this name.
            if (unit.Entity.Name == "Vietnamese Assault Gunner")
            {
                weapon.GetComponent<Weapon>().maxRange = 230f;
                weapon.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                weapon.GetComponent<Weapon>().internalCooldown = 1.4f;
            }

            // The Primary and Left hands get different scales, and only the Primary hand's
            // cooldown changes.
            if (unit.Entity.Name == "Zulu Warrior" && handType == HoldingHandler.HandType.Primary)
            {
                weapon.transform.localScale = new Vector3(0.83f, 0.83f, 1.13f);
                weapon.GetComponent<Weapon>().internalCooldown = 0.43f;
            }
            if (unit.Entity.Name == "Zulu Warrior" && handType == HoldingHandler.HandType.Left)
            {
                weapon.transform.localScale = new Vector3(0.8f, 1.6f, 0.8f);
            }
            if (unit.Entity.Name == "Homeless Ecologist")
            {
                weapon.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            }
            // Fires two objects per attack with a spread of 2.87, and waits 1.89 between attacks.
            if (unit.Entity.Name == "Blowdarter" && handType == HoldingHandler.HandType.Primary)
            {
                weapon.transform.localScale = new Vector3(0.43f, 0.57f, 1.09f);
                weapon.GetComponent<Weapon>().internalCooldown = 1.89f;
                weapon.GetComponent<Weapon>().GetComponent<RangeWeapon>().numberOfObjects = 2;
                weapon.GetComponent<Weapon>().GetComponent<RangeWeapon>().spread = 2.87f;
            }
            // The damage cut multiplies the current value, for example 100 to 70. It would
            // compound if applied more than once to the same weapon object.
            if (unit.Entity.Name == "Rioter" && handType == HoldingHandler.HandType.Primary)
            {  
                weapon.transform.localScale = new Vector3(0.50f, 1.00f, 0.50f);
                // Weapon, MeleeWeapon and CollisionWeapon must all be on this one GameObject,
                // because each GetComponent in the chain searches only it.
                weapon.GetComponent<Weapon>().GetComponent<MeleeWeapon>().GetComponent<CollisionWeapon>().damage *= 0.7f;
            }        
            // The Left hand here holds weapons[0], so it gets the same scale and 70 percent damage
            // that Rioter applies to its Primary hand.
            if (unit.Entity.Name == "Riot Police" && handType == HoldingHandler.HandType.Left)
            {  
                weapon.transform.localScale = new Vector3(0.50f, 1.00f, 0.50f);
                weapon.GetComponent<Weapon>().GetComponent<MeleeWeapon>().GetComponent<CollisionWeapon>().damage *= 0.7f;
            }    
            if (unit.Entity.Name == "Blowdarter" && handType == HoldingHandler.HandType.Left)
            {
                weapon.transform.localScale = new Vector3(0.6f, 0.5f, 0.6f);
            }        
            // The Primary hand's scale and 0.43 cooldown match those of Tepoztopilli's Primary
            // hand.
            if (unit.Entity.Name == "Macuahuitl" && handType == HoldingHandler.HandType.Primary)
            {
                weapon.transform.localScale = new Vector3(0.43f, 1.09f, 0.83f);
                weapon.GetComponent<Weapon>().internalCooldown = 0.43f;
            }         
            if (unit.Entity.Name == "Macuahuitl" && handType == HoldingHandler.HandType.Left)
            {
                weapon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }

            // Steps run in order. Range is divided by 1.5, the scale is set to 0.3 and then
            // multiplied by 1.2, giving 0.36 on each axis, and the cooldown is set to 0.3.
            if (unit.Entity.Name == "Aztec Sacrifice")
            {
                weapon.GetComponent<Weapon>().maxRange = weapon.GetComponent<Weapon>().maxRange / 1.5f;
                weapon.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                weapon.transform.localScale = weapon.transform.localScale * 1.2f;
                weapon.GetComponent<Weapon>().internalCooldown = 0.3f;
                // The BlinkDagger component is added to the spawned weapon object itself.
                weapon.AddComponent<BlinkDagger>();
                // attackEffects is re-read right after AddComponent, so the array is gathered from
                // the components present at that moment. Reading it earlier would leave out the
                // one just added.
                weapon.GetComponent<Weapon>().attackEffects = weapon.GetComponents<AttackEffect>();
            }

            // Range is set to an absolute 300 instead of being scaled from the prefab's value.
            if (unit.Entity.Name == "Guerrilla")
            {
                weapon.GetComponent<Weapon>().maxRange = 300f;
                weapon.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                weapon.GetComponent<Weapon>().internalCooldown = 0.43f;
            }

            // The Primary hand gets its own scale and a 0.43 cooldown, while the Left hand gets a
            // uniform 0.8.
            if (unit.Entity.Name == "Tepoztopilli" && handType == HoldingHandler.HandType.Primary)
            {
                weapon.transform.localScale = new Vector3(0.63f, 0.89f, 0.53f);
                weapon.GetComponent<Weapon>().internalCooldown = 0.43f;
            }        
            if (unit.Entity.Name == "Tepoztopilli" && handType == HoldingHandler.HandType.Left)
            {
                weapon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            // Applies to every hand, though only a right weapon is assigned for this unit in
            // NewUnitStats.
            if (unit.Entity.Name == "Lumberjack")
            {
                weapon.GetComponent<Weapon>().internalCooldown = 1.13f;
                weapon.transform.localScale = new Vector3(0.67f, 1.53f, 0.67f);
            }
            // Sets an absolute scale of (1.2, 2.47, 1.2) and a cooldown of 0.79.
            if (unit.Entity.Name == "Halberd")
            {
                weapon.GetComponent<Weapon>().internalCooldown = 0.79f;
                weapon.transform.localScale = new Vector3(1.2f, 2.47f, 1.2f);
            }        
            // Sets an absolute scale, doubles the existing range (for example 5 becomes 10) and
            // fixes the cooldown at 0.5.
            if (unit.Entity.Name == "Hay Basher")
            {
                weapon.transform.localScale = new Vector3(4f, 2f, 4f);
                weapon.GetComponent<Weapon>().maxRange = weapon.GetComponent<Weapon>().maxRange * 2;
                weapon.GetComponent<Weapon>().internalCooldown = 0.5f;
            }
            // The scale is divided relative to its current value, so (1, 1, 1) becomes (0.4, 0.4,
            // 0.4). attackEffects is refreshed after BlinkDagger is added.
            if (unit.Entity.Name == "Blinker")
            {
                weapon.transform.localScale /= 2.5f;
                weapon.GetComponent<Weapon>().internalCooldown = 0.4f;
                weapon.AddComponent<BlinkDagger>();
                weapon.GetComponent<Weapon>().attackEffects = weapon.GetComponents<AttackEffect>();
            }
            // Applies to both hands. Each weapon's scale is divided by 1.5, for example 1 to about
            // 0.667, and its range is multiplied by five.
            if (unit.Entity.Name == "Blinker Master")
            {
                weapon.transform.localScale /= 1.5f;
                weapon.GetComponent<Weapon>().internalCooldown = 0.3f;
                weapon.GetComponent<Weapon>().maxRange *= 5;
                weapon.AddComponent<BlinkDagger>();
                weapon.GetComponent<Weapon>().attackEffects = weapon.GetComponents<AttackEffect>();
            }                
            // Halves both the current scale and the current range.
            if (unit.Entity.Name == "Bonsai")
            {
                weapon.transform.localScale /= 2f;
                weapon.GetComponent<Weapon>().maxRange /= 2;
            }
            // Multiplying by zero collapses the weapon's scale to the zero vector. Range is also
            // divided by 2.5, for example 5 becomes 2.
            if (unit.Entity.Name == "Shouter")
            {
                weapon.transform.localScale *= 0;
                weapon.GetComponent<Weapon>().maxRange /= 2.5f;
                weapon.GetComponent<Weapon>().internalCooldown = 0.5f;
            }
        }
    }
}
