using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.StoryMode
{
    /// <summary>
    /// What the story mode scene opens on: a stage (optionally straight into squad editing), a
    /// region, or a daily mode. With nothing set, the scene opens on the player's last place.
    /// </summary>
    public class StoryModeSceneDataModel
    {
        public StoryModeSceneDataModel()
        {
        }

        public StoryModeSceneDataModel(Stage stage)
        {
            StageModel = stage;
        }

        public StoryModeSceneDataModel(GamerProgressDailyMode dailyMode)
        {
            DailyMode = dailyMode;
        }

        /// <summary>
        /// The stage to select when the map opens.
        /// </summary>
        public Stage StageModel { get; set; }

        /// <summary>
        /// When set with a stage, the scene goes straight to squad editing for it.
        /// </summary>
        public bool EditDeckMode { get; set; }

        /// <summary>
        /// The region whose map is opened.
        /// </summary>
        public Region RegionModel { get; set; }

        /// <summary>
        /// The daily mode whose map is opened.
        /// </summary>
        public GamerProgressDailyMode DailyMode { get; set; }
    }
}
