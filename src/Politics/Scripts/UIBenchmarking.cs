/*
 * Benchmark screen that shows a waiting label; on exit it turns off benchmark auto mode, moves
 * back to the main screen, re-enables the menu canvas and resets the instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
 public class UIBenchmarking : UIWindow
 {
 public Text BenchmarkName;

 internal override void RefreshLanguage()
 {
  BenchmarkName.text = Language.System.Benchmark + " | PLEASE WAIT ...";
 }

 // EXIT
 public void Exit()
 {
  Lib.UI.Debug.SwitchAuto(UIDebug._AutoType.Benchmark);

  UI.Navigation.Move(Lib.UI.Game, UI.Direction.BACK, Lib.UI.Main, delegate {
   Lib.UI.MenuCanvas.gameObject.SetActive(true);

   Instance.Reset();
  });
 }
 }
}
