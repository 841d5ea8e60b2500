/*
 * Declares WrapperFactory, a parameterless delegate that returns a LitJson IJsonWrapper.
 */
using LitJson;
public delegate IJsonWrapper WrapperFactory();
