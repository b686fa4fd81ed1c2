using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes with the example's own commands, and keeps what they print.
/// </summary>
public abstract class Session {
	readonly StringWriter printed = new StringWriter();

	protected Session () {
		System.Console.SetOut(printed);
	}

	protected string Printed { get { return printed.ToString(); } }

	protected static void Play (params string[] commands) {
		foreach (string command in commands) {
			Program.Execute(command);
		}
	}

	protected static T Get<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static int Count (string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}
}
