/*
 * Declares a method attribute that holds an enum type, and a component whose int-taking SomeMethod
 * carries that attribute and casts its argument to SomeEnum before switching on it. Only
 * Buttonworks logs anything.
 */
using UnityEngine;
using System;

[System.AttributeUsage(System.AttributeTargets.Method)]
public class EnumActionAttribute : PropertyAttribute
{
    public Type enumType;
    public EnumActionAttribute(Type enumType)
    {
        this.enumType = enumType;
    }
}

public class SomeClass : MonoBehaviour
{
    public enum SomeEnum
    {
        Buttonworks,
        Amaziong
    }

    void ActualMethod(SomeEnum argument)
    { 
        switch (argument)
        {
            case SomeEnum.Buttonworks:

				Debug.Log("WORKS");

                break;
            case SomeEnum.Amaziong:
                break;
            default:
                break;
        }

    }

    [EnumActionAttribute(typeof(SomeEnum))]
    public void SomeMethod(int argument)
    {
        // An int outside SomeEnum's values still casts without error, falls to the default case
        // and does nothing.
        ActualMethod((SomeEnum)argument);
    }
}
