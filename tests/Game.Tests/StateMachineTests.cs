/*
 * Checks StateMachine's order of enter and exit calls, using a state that writes each call into
 * its owner's log.
 */
using System.Collections.Generic;
using Xunit;

public class StateMachineTests
{
	class Owner { public List<string> log = new List<string>(); }

	class Step : State<Owner>
	{
		string name;
		public Step(string name) { this.name = name; }
		public override void enter(Owner owner) { owner.log.Add("enter " + name); }
		public override void exit(Owner owner) { owner.log.Add("exit " + name); }
	}

	[Fact]
	public void ChangeStateExitsOldBeforeEnteringNewAndBackToggles()
	{
		var owner = new Owner();
		var a = new Step("a");
		var b = new Step("b");
		var machine = new StateMachine<Owner>(owner);
		machine.initState(a);
		machine.update(1f);
		machine.changeState(b);
		// Changing state resets the time that update counted to 0.
		Assert.Equal(0f, machine.timeInState);
		// Changing to the state that is already current logs nothing; backToPreState then exits b,
		// enters a and makes b the previous state.
		machine.changeState(b);
		machine.backToPreState();
		Assert.True(machine.isInState(a));
		Assert.True(machine.isPreState(b));
		Assert.Equal(new[] { "enter a", "exit a", "enter b", "exit b", "enter a" }, owner.log);
	}
}
