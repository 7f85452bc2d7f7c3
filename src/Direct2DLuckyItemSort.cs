/*
 * A plain holder pairing a LuckyItem with a float Scale, with no logic of its own.
 */
namespace Obremex.LuckyDraw {
    public class LuckyItemSort {
        public LuckyItem LI {
            get;
            set;
        }

        public float Scale {
            get;
            set;
        }

        public LuckyItemSort() { }
    }
}
