using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene the way play does, with the game's statics as a new start of the game has them,
/// and keeps what the run prints.</summary>
public abstract class PlayTest
{
    /// <summary>The scripts' static fields as they are before any game code has run.</summary>
    static readonly (FieldInfo field, object value)[] fresh = typeof(Interactor).Assembly.GetTypes()
        .Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)) && !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected readonly StringWriter output = new StringWriter();

    protected void Start(string scene)
    {
        foreach ((FieldInfo field, object value) in fresh)
        {
            field.SetValue(null, value is Array array ? array.Clone() : value is IList list ? Activator.CreateInstance(value.GetType(), list) : value);
        }
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        Host.Start(scene);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    protected static bool Active(string name) => GameObject.Find(name) != null;

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>What `show NAME` prints.</summary>
    protected string Show(string name)
    {
        int mark = output.ToString().Length;
        Host.Do("show " + name);
        return output.ToString().Substring(mark);
    }

    protected string Printed => output.ToString();
}
