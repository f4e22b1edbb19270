/*
 * Lets an implementer report a base-class Type through its one method.
 */
using System;

public interface IRegisteredComponent
{
	Type GetRegisteredComponentBaseClassType();
}
