/*
 * Places berries on this panel. Each SpawnArea is tied to one BerryTypes value, collects the Zone
 * children of its panel and picks random local positions inside them. InitializeInherit fetches
 * BarriesSettings and must run before CreateBerry. CreateBerry looks up the prefab by type and
 * golden flag, then chooses an area: any area for Timer and Candy, otherwise the first area of the
 * matching type. It instantiates the prefab under this panel and attaches a BerriesController.
 * GetRandomPosition applies the same area choice without creating anything.
 */
using Games.MashaBerries.GameEngine;
using Games.MashaBerries.GameEngine.Managers.BarriesManager.Controllers;
using Games.MashaBerries.Managers.BarriesManager.Settings;
using Games.MashaBerries.Types;
using Games.MashaBerries.Core;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Games.MashaBerries.UI
{
    public class PanelSpawnAreas : PanelBase
    {
        [Serializable]
        public class SpawnArea
        {
            public String id;

            public BerryTypes berryType;

            public Transform panel;

            private List<SpawnAreaZone> spawnAreaZones;

            /// <summary>
            /// Rebuilds the zone list on each call and must run before GetRandomPosition;
            /// InitializeInherit calls it for every area.
            /// </summary>
            public void Initialize()
            {
                spawnAreaZones = new List<SpawnAreaZone>();
                var tempList = BRITETIX_Helper.FindChildrenByName(this.panel, "Zone", 1);
                foreach (var item in tempList)
                {
                    // Each zone pairs a Zone transform with the ZoneEnd found under it; ZoneEnd's
                    // local position serves as the zone's extent.
                    var zoneEnd = BRITETIX_Helper.FindChildByName(item, "ZoneEnd", 1);
                    spawnAreaZones.Add(new SpawnAreaZone
                                       {
                        zoneStart = item,
                        zoneEnd = zoneEnd
                    });
                }
            }
            public Vector3 GetRandomPosition()
            {
                // The integer Random.Range excludes its upper bound, so any index it returns is
                // valid. With no zones, index 0 is out of range and the access throws.
                SpawnAreaZone temp = spawnAreaZones[UnityEngine.Random.Range(0, spawnAreaZones.Count)];
                // Offsets the zone start by a random amount between 0 and ZoneEnd's local x and y,
                // bounds included. For example, start (10, 20) with ZoneEnd (100, 50) gives x in
                // 10..110 and y in 20..70, with z at 0.
                return new Vector3(temp.GetZoneStart().localPosition.x + UnityEngine.Random.Range(0, temp.GetZoneEnd().localPosition.x), temp.GetZoneStart().localPosition.y + UnityEngine.Random.Range(0, temp.GetZoneEnd().localPosition.y));
            }
            public BerryTypes GetBerryType()
            {
                return berryType;
            }
        }

        [Serializable]
        public class SpawnAreaZone
        {
            public Transform zoneStart;

            public Transform zoneEnd;

            public Transform GetZoneStart()
            {
                return zoneStart;
            }
            public Transform GetZoneEnd()
            {
                return zoneEnd;
            }
        }

        public SpawnArea[] spawnAreas;

        /// <summary>
        /// Set in InitializeInherit, which must run before CreateBerry.
        /// </summary>
        private BarriesSettings barriesSettings;

        protected override void InitializeInherit(GameEngineToken token)
        {
            this.barriesSettings = GameEngine.GameEngine.GetInstance().GetSettings<BarriesSettings>();
            foreach (var sa in this.spawnAreas)
            {
                sa.Initialize();
            }
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
        }
        public Vector3 GetRandomPosition(BerryTypes berryTypes)
        {
            SpawnArea sa;
            // Timer and Candy may appear in any area. Other types use the first area with that
            // type; for a type with no area, FirstOrDefault returns null and the call throws.
            if (berryTypes == BerryTypes.Timer || berryTypes == BerryTypes.Candy)
            {
                sa = this.spawnAreas[UnityEngine.Random.Range(0, this.spawnAreas.Length)];
            }
            else
            {
                sa = this.spawnAreas.FirstOrDefault(spawnAreaTemp => spawnAreaTemp.GetBerryType() == berryTypes);
            }
            return sa.GetRandomPosition();
        }
        /// <summary>
        /// A position of Vector3.zero means pick a random spot in the chosen area; any other value
        /// is passed to the helper unchanged.
        /// </summary>
        public BerriesController CreateBerry(BerryTypes berryTypes, Boolean isGolden, Vector3 position)
        {
            Transform berryPrefab = null;
            switch (berryTypes)
            {
                case BerryTypes.Carrot:
                    berryPrefab = isGolden ? this.barriesSettings.GetCarrotGoldenPrefab() : this.barriesSettings.GetCarrotPrefab();
                    break;
                case BerryTypes.Cherry:
                    berryPrefab = isGolden ? this.barriesSettings.GetCherryGoldenPrefab() : this.barriesSettings.GetCherryPrefab();
                    break;
                case BerryTypes.Cones:
                    berryPrefab = isGolden ? this.barriesSettings.GetConesGoldenPrefab() : this.barriesSettings.GetConesPrefab();
                    break;
                case BerryTypes.Raspberry:
                    berryPrefab = isGolden ? this.barriesSettings.GetRaspberryGoldenPrefab() : this.barriesSettings.GetRaspberryPrefab();
                    break;
                case BerryTypes.Strawberry:
                    berryPrefab = isGolden ? this.barriesSettings.GetStrawberryGoldenPrefab() : this.barriesSettings.GetStrawberryPrefab();
                    break;
                // Timer and Candy have one prefab each, but isGolden still triggers ActivateGolden
                // for them below.
                case BerryTypes.Timer:
                    berryPrefab = this.barriesSettings.GetTimerPrefab();
                    break;
                case BerryTypes.Candy:
                    berryPrefab = this.barriesSettings.GetСandyPrefab();
                    break;
            }
            // Same area rule as GetRandomPosition; the area is read only when position is
            // Vector3.zero.
            SpawnArea sa;
            if (berryTypes == BerryTypes.Timer || berryTypes == BerryTypes.Candy)
            {
                sa = this.spawnAreas[UnityEngine.Random.Range(0, this.spawnAreas.Length)];
            }
            else
            {
                sa = this.spawnAreas.FirstOrDefault(spawnAreaTemp => spawnAreaTemp.GetBerryType() == berryTypes);
            }
            var temp = BRITETIX_Helper.Instantiate(berryPrefab, this.GetTransform(), position == Vector3.zero ? sa.GetRandomPosition() : position);
            var headsController = temp.gameObject.AddComponent<BerriesController>();
            headsController.SetBerryTypes(berryTypes);
            if (isGolden)
            {
                headsController.ActivateGolden();
            }
            return headsController;
        }
    }
}
