// A plain stand-in for the Unity engine: Java objects of an Android device. This host has no Java
// VM, so making one throws, as off a device, and no member can be reached.
using System;

namespace UnityEngine;

public class AndroidJavaObject : IDisposable
{
    protected static Exception NoVm() => new Exception("no Java VM: not on a device");
    protected AndroidJavaObject() => throw NoVm();
    public void Dispose() { }
    public void CallStatic(string methodName, params object[] args) => throw NoVm();
    public T CallStatic<T>(string methodName, params object[] args) => throw NoVm();
    public T GetStatic<T>(string fieldName) => throw NoVm();
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base() { }
}
