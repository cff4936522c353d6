using UnityEngine;
using Xunit;

public class LevelTests : Play {
	[Fact]
	public void LevelSevenStartsOnTheCarThenPauses () {
		Level (7);
		Run ("wait 0.1");
		Assert.True (Shown ("LoadingScreen") && Shown ("Level7") && Shown ("Instruction_Panel") && Shown ("WholeInstruction7"));
		Assert.Equal (2, Get ("GameManager.Objectives"));
		Assert.Equal ("Level 7: clear the area", Get ("Instruction_txt.text"));
		Assert.Equal ("$ 0", Get ("TotalBucks.text"));
		Assert.Contains ("banner hidden", output.ToString ());
		Run ("wait 0.6");
		Assert.Equal ("(60.00, 0.00, 0.00)", Get ("Player.position").ToString ());
		Assert.Equal ("level7Car", Get ("Player.parent").ToString ());
		Assert.Equal ("level7Car", Get ("Main Camera.parent").ToString ());
		Assert.Equal (RigidbodyConstraints.FreezeAll, Get ("Player.constraints"));
		Assert.False (GameObject.Find ("Player").GetComponent<Opsive.ThirdPersonController.CharacterIK> ().enabled);
		Assert.False (Shown ("LoadingScreen"));
		Assert.Equal (0, Time.timeScale);
		Run ("call LevelManager.HideInstruction");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("WholeInstruction7"));
	}
}
