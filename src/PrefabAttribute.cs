/*
 * Class attribute holding an optional name; the parameterless constructor leaves Name null.
 */
using UnityEngine;
using System;

[AttributeUsage (AttributeTargets.Class)]
public class PrefabAttribute : Attribute
{ 
    public readonly string Name;

    public PrefabAttribute (string name)
    {
        this.Name = name;
    }

    public PrefabAttribute ()
    {
        this.Name = null;
    }

}
