using System.Collections.Generic;
using UnityEngine;

public class UIItemsController : MonoBehaviour
{
	public List<ItemAtributes> TrainingList;

	/// <summary>
	/// The training menu's item button. Training needs enough energy and Hungry of 20 or more.
	/// </summary>
	public void UseTraining(int id)
	{
		Character.Selected.TrainID = id;
		Character.Selected.TrainSelectedName = "Train" + TrainingList[id].TrainType;
		Character.Selected.ExercisesDone = 0;

		bool canTrain = Character.Selected.TrainEnergyEnough() && Character.Selected.Hungry >= 20;
		if (canTrain)
		{
			Character.Selected.DoingTrain = true;
			Character.Selected.InTrain = true;
		}

		EventManager.OnAction(true);
		EventManager.OnCanTrain(canTrain);
		EventManager.OnStartTrain();
	}

	public void TrainConsumePerMoney()
	{
		EventManager.OnCurrency(-TrainingList[Character.Selected.TrainID].Price);
	}
}
