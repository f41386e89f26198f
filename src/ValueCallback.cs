/*
 * A generic callback that takes one value of type T and returns nothing.
 */
using UnityEngine;

[System.Serializable]
public delegate void ValueCallback<T>(T value);
