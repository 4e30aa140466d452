// Plays level N as the buttons and the wagon's trigger would, and prints each step.
var logic = Scene.Start(int.Parse(args[0]));
Console.WriteLine($"Level_{args[0]}: {logic.animalCount} horses");
// Each pass steers one horse in and then drives on. The last switchToHorseMode, made once every
// horse is in, is the call whose result the final print reports.
for (logic.switchToHorseMode(); logic.animalEntered < logic.animalCount; logic.switchToHorseMode())
{
    var horse = logic.rccCarCamera.GetComponent<RCCCarCamera>().playerCar;
    var arrow = horse.GetChild(0);
    // Runs the arrow's Update as a frame would, so facing is set before it is printed.
    arrow.gameObject.SendMessage("Update");
    Console.WriteLine($"Steering {horse.name}, its arrow facing {arrow.facing.name}");
    Scene.DriveIn(logic);
    logic.switchToCarMode();
}
Console.WriteLine(logic.GetComponent<TrainMainGameUIManager>().levelCompletePanel.activeSelf
    ? "Level completed"
    : $"Horses in the wagon: {logic.animalCart.transform.childCount - 1}; train moving: {logic.trainCarts[0].GetComponent<SWS.splineMove>().moving}");
