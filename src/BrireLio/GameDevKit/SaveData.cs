/*
 * Player progress that SaveLoad writes and reads as JSON; a new object starts at level 1 with no
 * coins.
 */
using System.Collections.Generic;

namespace BrireLio.GameDevKit
{
    [System.Serializable]
    public class SaveData
    {
        public static SaveData Instance;

        public int Coins;
        public int Level = 1;
        public List<CharactersMeta> Characters = new List<CharactersMeta>();
    }
}
