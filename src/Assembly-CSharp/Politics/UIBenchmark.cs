/*
 * Shows the benchmark figures kept on Engine and offers an exit. The average has one decimal,
 * minimum and maximum are rounded to whole milliseconds, and the score is shown as is. Exit
 * returns to the main window and resets Instance in the move's callback.
 */
using UnityEngine.UI;

namespace Politics
{
    public class UIBenchmark : UIWindow
    {
        public Text BenchmarkName;
        public Text TimeAverage;
        public Text TimeMax;
        public Text TimeMin;
        public Text Score;
        public Text ExitName;

        internal override void RefreshAlways()
        {
            // For example, an average of 12.34 reads "12.3 ms", while a maximum of 12.6 reads "13
            // ms".
            TimeAverage.text = Engine.BenchmarkAverage.ToString("0.0") + " ms";
            TimeMin.text = Engine.BenchmarkMin.ToString("0") + " ms";
            TimeMax.text = Engine.BenchmarkMax.ToString("0") + " ms";
            Score.text = Engine.BenchmarkScore.ToString();
        }

        internal override void RefreshLanguage()
        {
            BenchmarkName.text = Language.System.Benchmark;
            ExitName.text = Language.System.Exit.ToUpper();
            if (loadedScript != Language.Current.Script.ID)
            {
                ExitName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }

        public void Exit()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main, () => {
                Instance.Reset();
            });
        }
    }
}
