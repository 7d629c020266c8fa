using System;
using LitJson;

namespace LitJsonX
{
    /// <summary>
    /// The internal forms take object, while the public generic forms keep the concrete type.
    /// </summary>
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate Object ImporterFunc(Object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    public delegate IJsonWrapper WrapperFactory();
}
