using System.Collections.Generic;
using BansheeGz.BGSpline.Components;
using BansheeGz.BGSpline.Curve;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Loads the fish paths, the fish-tide formations and the group-fish layouts (JSON assets read
    /// through AssetLoader into the FishLevelConfig classes) and hands out pooled FishMovements
    /// built on them. Created on the first Get.
    /// </summary>
    public class FishPathMgr
    {
        public const string PathFile = "Assets/VelroLor/Datas/FishPathConfig.json";
        public const string FormationFile = "Assets/VelroLor/Datas/FishFormationConfig.json";
        public const string GroupFile = "Assets/VelroLor/Datas/FishGroupConfig.json";

        private static FishPathMgr instance;
        private static PathPointInfo pathInfo;
        private static PathFormationInfo formationInfo;
        private static PathFormationInfo groupInfo;

        private Stack<FishMovement> freeMovements = new Stack<FishMovement>();
        private Transform movementRoot;

        public static FishPathMgr Get()
        {
            if (instance == null)
            {
                instance = new FishPathMgr();
            }
            return instance;
        }

        private static T Load<T>(string path)
        {
            TextAsset text = Context.Game.Loader.LoadAsset<TextAsset>(path);
            return SimpleJson.SimpleJson.DeserializeObject<T>(text.text);
        }

        private static void LoadAll()
        {
            if (pathInfo == null)
            {
                pathInfo = Load<PathPointInfo>(PathFile);
                formationInfo = Load<PathFormationInfo>(FormationFile);
                groupInfo = Load<PathFormationInfo>(GroupFile);
            }
        }

        public PathPointData GetPathPointData(int pathId)
        {
            LoadAll();
            PathPointData data = null;
            pathInfo.data.TryGetValue(pathId.ToString(), out data);
            return data;
        }

        /// <summary>
        /// Formation by its 0-based place in the formation file.
        /// </summary>
        public static PathFormationData GetPathFormationData(int index)
        {
            LoadAll();
            return formationInfo.data[index];
        }

        /// <summary>
        /// Layout of group fish by 0-based group index (FishInfo.groupIndex - 1); null if missing.
        /// </summary>
        public static PathFormationData GetGroupData(int index)
        {
            LoadAll();
            if (index < 0 || groupInfo.data == null || index >= groupInfo.data.Length)
            {
                return null;
            }
            return groupInfo.data[index];
        }

        /// <summary>
        /// Movement on one of the single-fish paths; null for an unknown path id.
        /// </summary>
        public FishMovement SetFishMovement(FishBehaviour fish, int pathId)
        {
            PathPointData data = GetPathPointData(pathId);
            if (data == null || data.points == null || data.points.Length < 2)
            {
                return null;
            }
            FishMovement movement = Spawn();
            movement.Init(fish.transform, data.points, data.rotationZ);
            return movement;
        }

        /// <summary>
        /// Movement on a formation or group sub-path.
        /// </summary>
        public FishMovement SetFishMovement(FishBehaviour fish, PathFormationSub sub)
        {
            FishMovement movement = Spawn();
            movement.Init(fish.transform, sub.points, sub.rotationZ);
            return movement;
        }

        public void DespawnSingleMovement(FishMovement movement)
        {
            if (movement == null || freeMovements.Contains(movement))
            {
                return;
            }
            movement.Stop();
            movement.gameObject.SetActive(false);
            freeMovements.Push(movement);
        }

        private FishMovement Spawn()
        {
            while (freeMovements.Count > 0)
            {
                FishMovement free = freeMovements.Pop();
                // Objects of an unloaded scene are gone.
                if (free != null)
                {
                    free.gameObject.SetActive(true);
                    return free;
                }
            }
            if (movementRoot == null)
            {
                movementRoot = new GameObject("FishMovements").transform;
            }
            GameObject go = new GameObject("FishMovement");
            go.transform.SetParent(movementRoot, false);
            FishMovement movement = go.AddComponent<FishMovement>();
            movement.curve = go.AddComponent<BGCurve>();
            movement.math = go.AddComponent<BGCcMath>();
            movement.cursor = go.AddComponent<BGCcCursor>();
            movement.rotate = go.AddComponent<BGCcCursorObjectRotate>();
            // Fish turn in their 2D plane (FishMovement does it), so the component's own 3D turn
            // stays off; its ObjectToManipulate only says whether the fish still turns.
            movement.rotate.enabled = false;
            return movement;
        }
    }
}
