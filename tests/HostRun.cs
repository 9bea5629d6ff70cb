using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host anew, the main menu loaded, and reads what the run prints.
/// </summary>
public abstract class HostRun : IDisposable {
	
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	
	protected HostRun () {
		Console.SetOut(output);
		Host.Start();
	}
	
	public void Dispose () {
		Console.SetOut(console);
	}
	
	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	protected string Printed () {
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}
	
	protected static void Tap (string name) {
		Host.Tap(Host.Point(name));
	}
	
	protected static Transform Of (string name) {
		return Host.Find(name).transform;
	}
	
	protected static bool Takes (string name) {
		return Host.Find(name).collider.enabled;
	}
}
