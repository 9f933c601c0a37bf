/*
 * An empty serializable class; sc_info holds an array of it.
 */
using System;

[Serializable]
public class ClassMan
{
}
