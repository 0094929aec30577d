namespace Project {
    /// <summary>Unity tag constants.</summary>
    public class Tags {
        /// <summary>The "Dialogs" tag.</summary>
        public static readonly string dialogs = "Dialogs";
        /// <summary>The "GameController" tag.</summary>
        public static readonly string gameController = "GameController";
        /// <summary>
        /// The "App" tag.
        /// </summary>
        public static readonly string app = "App";
    }
}
