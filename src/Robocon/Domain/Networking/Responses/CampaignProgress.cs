/*
 * Holds a gamer's campaign progress as read from JSON, with worlds, regions and stages keyed by
 * their id as a string. It works out effective statuses by joining that data with the master data
 * and the Gamer fetched from SuperNovaModelManager. Entries the server did not send are built on
 * the fly as Locked or Unlocked. CalculateRegionStatus builds on GetAvailableStagesForRegion,
 * which calls GetGamerStage, and on IsRegionCleared. LastCampaignStage and NextCampaignStage walk
 * stage ids to find the furthest recorded stage and the next playable one. Both the master data
 * and the Gamer must be registered with the manager before any of these members run.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Supernova.Client;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    /**
     * store campaign status for GamerProgress
     */
    public class CampaignProgress : JsonPatchUpdatable
    {
        /// <summary>
        /// Server status values; the code here only tests them for equality and never compares
        /// their numeric order.
        /// </summary>
        public enum StatusType
        {
            Locked   = -2,
            Unlocked = -1,
            Started  = 0,
            Cleared  = 1
        }

        [JsonProperty("_id")]
        public long Id { get; set; }

        /**
         * gamer.progress.data.worlds campaign status
         * [key] worldId
         */
        [JsonProperty("worlds")]
        public Dictionary<string, GamerWorld> Worlds { get; set; }
        /// <summary>
        /// One world's status, either as sent by the server or synthesised by GetAvailableWorlds.
        /// </summary>
        public class GamerWorld
        {
            [JsonProperty("worldId")]
            public int WorldId { get; set; }

            [JsonProperty("status")]
            public StatusType Status { get; set; }

            [JsonProperty("startAt")]
            public StatusType StartAt { get; set; }

            [JsonProperty("endAt")]
            public StatusType EndAt { get; set; }

            [JsonProperty("endServerAt")]
            public StatusType EndServerAt { get; set; }

            /// <summary>
            /// Looks up the master data again on every read instead of caching it.
            /// </summary>
            public ThriftMasterData.World World
            {
                get
                {
                    var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                    return masterdata.World[WorldId];
                }
            }

        }

        /**
         * gamer.progress.data.regions campaign status
         * [key] regionId
         */
        [JsonProperty("regions")]
        public Dictionary<string, GamerRegion> Regions { get; set; }
        public class GamerRegion
        {
            [JsonProperty("regionId")]
            public int RegionId { get; set; }

            [JsonProperty("status")]
            public StatusType Status { get; set; }

            public ThriftMasterData.Region Region
            {
                get
                {
                    var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                    return masterdata.Region[RegionId];
                }
            }
        }

        /**
         * gamer.progress.data.stages campaign status
         * [key] stageId
         */
        [JsonProperty("stages")]
        public Dictionary<string, GamerStage> Stages { get; set; }
        public class GamerStage
        {
            [JsonProperty("stageId")]
            public int StageId { get; set; }

            [JsonProperty("status")]
            public StatusType Status { get; set; }

            [JsonProperty("stars")]
            public int Stars { get; set; }

            public ThriftMasterData.Stage Stage
            {
                get
                {
                    var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                    return masterdata.Stage[StageId];
                }
            }
        }

        /**
         * gamer.progress.data
         */
        [JsonProperty("lastStartedStageId")]
        public int LastStartedStageId { get; set; }

        /**
         * gamer.progress.data
         */
        [JsonProperty("lastClearedStageId")]
        public int LastClearedStageId { get; set; }

        /**
         * gamer.progress.data.worlds + master.world
         * get world status of this current progress data
         */
        public GamerWorld[] GetAvailableWorlds(ThriftMasterData.World.ModeType forModeId)
        {
            return GetAvailableWorlds((int)forModeId);
        }
        
        /**
         * gamer.progress.data.worlds + master.world
         * get world status of this current progress data
         */
        public GamerWorld[] GetAvailableWorlds(int forModeId)
        {
            // Builds one entry for each master-data world of the requested mode, overlays any
            // server record, then decides whether a still-locked world can open.
            var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            var worlds = new List<GamerWorld>();
            foreach(var pair in masterdata.World)
            {
                var forWorld = pair.Value;
                // Worlds of other modes are left out entirely rather than returned as Locked.
                if (forWorld.ModeId != forModeId)
                {
                    continue;
                }
                
                var tmp = new GamerWorld();
                tmp.WorldId = forWorld.Id;
                tmp.Status = StatusType.Locked;

                // A prerequisite counts as met as soon as the server holds a record for it,
                // whatever its status. For example, with UnlockedBy {1,2} and only world 1
                // recorded, processedCount is 1 of 2 and the world stays Locked.
                var unlockedCount = forWorld.UnlockedBy.Count;
                var processedCount = 0;
                // check required level and dependency
                foreach(var p in Worlds)
                {
                    if (forWorld.UnlockedBy.Contains(p.Value.WorldId))
                    {
                        processedCount++;
                    }

                    if (p.Value.WorldId != forWorld.Id)
                    {
                        continue;
                    }

                    // If several server records carry this WorldId, the last one enumerated wins.
                    tmp.Status   = p.Value.Status;
                    tmp.StartAt  = p.Value.StartAt;
                    tmp.EndAt    = p.Value.EndAt;
                    tmp.EndServerAt    = p.Value.EndServerAt;
                }
                
                // scheduled campaign world
                if (processedCount == unlockedCount && tmp.Status == StatusType.Locked && tmp.World.UnlockLevel <= gamer.CurrentLevel)
                {
                    // A world opens only when every prerequisite is recorded, the server has not
                    // already set a status, and the gamer's level reaches the world's UnlockLevel.
                    tmp.Status = StatusType.Unlocked;
                }

                worlds.Add(tmp);
                // Sorting after each add keeps the list ordered, so the returned array runs in
                // ascending WorldId.
                worlds.Sort((x, y) => (x.WorldId.CompareTo(y.WorldId)));
            }

            return worlds.ToArray();
        }

        /// <summary>
        /// Decides the status in this order: a cleared region gives Cleared, a started stage gives
        /// Started, an unlocked stage plus enough gamer level gives Unlocked, and anything else
        /// gives Locked.
        /// </summary>
        public StatusType CalculateRegionStatus(int regionId)
        {
            var isPreviousStageCleared=false;
            var isLevelCleared=false;
            var hasStarted=false;
            var progress=false;
            
            // The scan stops at the first stage that is not Locked, in master-data order. If that
            // stage is Unlocked, a Started stage later in the region is never looked at.
            foreach (GamerStage stage in GetAvailableStagesForRegion(regionId)) {                
                if (stage.Status == StatusType.Started || stage.Status == StatusType.Cleared)
                {
                    isPreviousStageCleared = true;    
                    hasStarted = true;  
                    break;    
                }else if(stage.Status == StatusType.Unlocked) {
                    isPreviousStageCleared = true;
                    break;
                }
            }

            // Checked before the stage result is used, so a cleared region outranks a started one.
            progress = IsRegionCleared(regionId);     

            var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            var region = masterdata.Region[regionId];
            isLevelCleared = region.UnlockLevel <= gamer.CurrentLevel;

            if(progress) return StatusType.Cleared;
            if(hasStarted) return StatusType.Started;

            if(isPreviousStageCleared) {
                if(isLevelCleared) return StatusType.Unlocked;
            }
            return StatusType.Locked;
        }


        /**
         * gamer.progress.data.regions + master.region
         * get region status of this current progress data
         */
        public GamerRegion GetRegion(int regionId)
        {        
            // A server record is returned unchanged, so its status is not recalculated here.
            if (Regions.ContainsKey(regionId.ToString()))
            {
                return Regions[regionId.ToString()];
            }

            var tmp = new GamerRegion();
            tmp.RegionId = regionId;
            tmp.Status = CalculateRegionStatus(regionId);

            return tmp;
        }

        /// <summary>
        /// Asks whether the server marked the region Cleared, or whether every master stage in it
        /// has at least one star.
        /// </summary>
        private bool IsRegionCleared(int regionId)
        {
            // With no server record for the region, the answer is false even if all its stages are
            // starred.
            if (!Regions.ContainsKey(regionId.ToString())) return false;
            var gamerRegion = Regions[regionId.ToString()];
            if (gamerRegion.Status == StatusType.Cleared) return true;

            var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            // A single master stage of this region that has no record, or that has zero stars,
            // makes the result false. A region with no master stages counts as cleared.
            foreach (var pair in masterdata.Stage)
            {
                var stage = pair.Value;
                if (stage.RegionId != gamerRegion.RegionId)
                    continue;
                var stageId = stage.Id.ToString();
                if (!Stages.ContainsKey(stageId) || Stages[stageId].Stars <= 0)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Returns the server record when there is one. Otherwise it builds a Locked stage and
        /// unlocks it from its prerequisites and level gates.
        /// </summary>
        public GamerStage GetGamerStage(int stageId)
        {
            // Stored stages are returned as they are, so the level and prerequisite checks below
            // only apply to unrecorded stages.
            if (Stages.ContainsKey(stageId.ToString()))
            {
                return Stages[stageId.ToString()];
            }

            var tmp = new GamerStage();
            var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            var stage = masterdata.Stage[stageId];
            tmp.StageId = stageId;
            tmp.Status = StatusType.Locked;

            // Unlike worlds, a stage prerequisite only counts when its record is Cleared. For
            // example, with UnlockedBy {5,6}, stage 5 Cleared and stage 6 Started, processedCount
            // is 1 of 2 and the stage stays Locked.
            var unlockedCount = stage.UnlockedBy.Count;
            var processedCount = 0;

            foreach(var p in Stages)
            {
                if (stage.UnlockedBy.Contains(p.Value.StageId) && p.Value.Status == StatusType.Cleared)
                {
                    processedCount++;
                }

                if (p.Value.StageId != stage.Id)
                {
                    continue;
                }

                tmp.Status = p.Value.Status;
                tmp.Stars  = p.Value.Stars;
            }

            // scheduled campaign level/region/world
            if (gamer.CurrentLevel >= tmp.Stage.World.UnlockLevel
                && gamer.CurrentLevel >= tmp.Stage.Region.UnlockLevel
                && gamer.CurrentLevel >= tmp.Stage.UnlockLevel)
            {
                // scheduled campaign
                if (unlockedCount == 0 || processedCount == unlockedCount && tmp.Status == StatusType.Locked)
                {
                    // Because && binds tighter than ||, a stage with no prerequisites opens
                    // whenever the three level gates pass. A stage with prerequisites also needs
                    // every one of them cleared and its status still Locked.
                    tmp.Status = StatusType.Unlocked;
                }
            }

            return tmp;
        }

        /**
         * gamer.progress.data.stages + master.stage
         * get stage status of this current progress data
         */
        public GamerStage[] GetAvailableStagesForRegion(int regionId)
        {
            // Stages come back in the master data's enumeration order, not sorted by id.
            var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();

            var stags = new List<GamerStage>();
            foreach(var pair in masterdata.Stage)
            {
                var current = pair.Value;
                if (current.RegionId != regionId)
                {
                    continue;
                }

                stags.Add(GetGamerStage(current.Id));
            }

            return stags.ToArray();
        }

        public ThriftMasterData.Stage LastCampaignStage
        {
            get
            {
                // Keys are sorted by their numeric stage id, so "10" ranks above "9"; the
                // descending order is numeric.
                var processedStageKeyList = new List<string>(Stages.Keys);
                // If no stages are recorded, the result is null. Every key must parse as an int,
                // or int.Parse throws.
                if (processedStageKeyList.Count > 0)
                {
                    processedStageKeyList.Sort((a, b) => int.Parse(a).CompareTo(int.Parse(b)));
                    processedStageKeyList.Reverse();

                    var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                    // Walks from the highest recorded id downward and skips ids that are not in
                    // the master data. For example, with keys "9", "10" and "12", where stage 12
                    // has ModeId 2, it returns stage 10.
                    for(var i = 0; i < processedStageKeyList.Count; i++) {
                      var processedStageId = int.Parse(processedStageKeyList[i]);
                      if (masterdata.Stage.ContainsKey(processedStageId)) {
                        var stage = masterdata.Stage[processedStageId];
                        if (stage.ModeId == 0) {
                          return stage;
                        }
                      }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first playable stage at or beyond the last campaign stage, or null if there
        /// is none.
        /// </summary>
        public ThriftMasterData.Stage NextCampaignStage
        {
            get
            {
                if (LastCampaignStage == null) {
                    return null;
                }

                var currentStage = LastCampaignStage;
                var masterdata = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                // Only stages whose region title upper-cases to "NORMAL", that have no Mode and
                // that have RequiredProgress set are candidates.
                var stageList = new List<ThriftMasterData.Stage>(masterdata.Stage.Values).FindAll(s => 
                    s.Region.Title.ToUpper() == "NORMAL" && s.Mode == null && s.RequiredProgress == true);
                    
                stageList.Sort((a, b) => (a.Id.CompareTo(b.Id)));
                // Candidates are visited in ascending id from the current stage onward, the
                // current stage included. Each goes through GetGamerStage, and the first one
                // reported Unlocked is returned.
                for (int i = 0; i < stageList.Count; i++)
                {
                    if (stageList[i].Id < currentStage.Id)
                    {
                        continue;
                    }
                    var gamerStage = GetGamerStage(stageList[i].Id);
                    if (gamerStage.Status == StatusType.Unlocked)
                    {
                        return stageList[i];
                    }
                }

                return null;
            }
        }

        public float GetCampaignProgress()
        {
            // Assumes each master stage is worth three stars.
            int totalStars = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>().Stage.Count * 3;
            float stars = 0f;

            foreach (var stage in Stages.Values)
            {
                stars += stage.Stars;
            }
            
            // Float division rounded to two places. For example, 50 stars out of 40 stages, which
            // is 120 possible, gives 0.4166… and rounds to 0.42. With no master stages the
            // division is 0/0 in float and yields NaN.
            return (float)Math.Round((stars/totalStars), 2);
        }
    }
}
