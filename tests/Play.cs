// Helpers that lay out scene objects as the editor would and play the user's part.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play() { Host.Reset(); }

	/// <summary>A new scene object with a component of type T.</summary>
	protected static T Add<T>(string name = null, string tag = "Untagged") where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name) { tag = tag };
		return go.AddComponent<T>();
	}

	/// <summary>What the last GUI pass drew whose style or text is the given one.</summary>
	protected static Drawn Drew(string styleOrText)
	{
		return Host.Drawn.LastOrDefault(d => d.style == styleOrText || d.text == styleOrText);
	}

	/// <summary>Clicks inside the button as the last GUI pass drew it, and runs the frame.</summary>
	protected static void Click(string button)
	{
		Drawn d = Drew(button);
		Assert.NotNull(d);
		Host.Click(d.rect);
		Host.Frame();
	}
}
