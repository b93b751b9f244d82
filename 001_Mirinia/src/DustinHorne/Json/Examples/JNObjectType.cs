/*
 * Tells a JSON example object apart as base class or subclass.
 */
using UnityEngine;
using DustinHorne.Json;

namespace DustinHorne.Json.Examples
{
    public enum JNObjectType
    {
        BaseClass,
        SubClass
    }
}
