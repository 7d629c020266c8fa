/*
 * Pairs a member name with a reflection getter and the member's type.
 */
using System;
using NorvaDex.Utility;

namespace NorvaDex.Json
{
    internal struct Getters
    {
        public string Name;
        public Reflection.GenericGetter Getter;
        public Type propertyType;
    }
}
