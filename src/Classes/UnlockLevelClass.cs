/*
 * Describe a level or a whole world that can be bought with coins, giving the PlayerPrefs key that
 * marks it open and the localised purchase question.
 */
namespace Classes {
    public class UnlockLevelClass {
        public GameController.GameModes mode;
        public string worldId;
        public int level;
        public int price;

        private string modeName {
            get {
                if (mode == GameController.GameModes.Sequence) return "Sequence";
                else return "influence";
            }
        }

        /// <summary>
        /// If (int)mode is 1, world "w" and level 3 give "isOpen1/w/3", the same key
        /// UnlockWorldClass builds for index 3.
        /// </summary>
        public string PlayerPrefsString { get { return string.Format("isOpen{0}/{1}/{2}", (int)mode, worldId, level); } }
        /// <summary>
        /// The localised format receives the level as {0} and the upper-cased world id as {1}.
        /// </summary>
        public string Question { get { return string.Format(LangManager.currentLangStrings.OpenLevelForCoins, level, worldId.ToUpper()); } }

        public override string ToString() {
            return string.Format("Game mode: {0}\nWorld: {1}\nLevel: {2}\nPrice: {3}", mode, worldId, level, price);
        }
    }

    public class UnlockWorldClass {
        public GameController.GameModes mode;
        public string worldId;
        public int[] levels;
        public int price;

        /// <summary>
        /// Price is per level: four levels at 50 give 200.
        /// </summary>
        public int TotalPrice { get { return levels.Length * price; } }

        private string modeName {
            get {
                if (mode == GameController.GameModes.Sequence) return "Sequence";
                else return "Influence";
            }
        }

        public string Question { get { return string.Format(LangManager.currentLangStrings.OpenWorldForCoins, worldId.ToUpper()); } }

        public string PlayerPrefsString(int index) { return string.Format("isOpen{0}/{1}/{2}", (int)mode, worldId, index); }
    }
}
