/*
 * Reflection helpers that find a public method by name and exact parameter types, and that gather
 * a type's methods together with those of every interface it implements, walking interfaces
 * recursively.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
  internal static class TypeExtensions
  {
    public static MethodInfo GetGenericMethod(this Type type, string name, params Type[] parameterTypes)
    {
      IEnumerable<MethodInfo> methods = type.GetMethods().Where(method => method.Name == name);
		
      foreach (MethodInfo method in methods)
      {
        // Returns the first name match whose parameters fit, in GetMethods order; null means no
        // overload matched.
        if (method.HasParameters(parameterTypes))
          return method;
      }

      return null;
    }

    public static bool HasParameters(this MethodInfo method, params Type[] parameterTypes)
    {
      Type[] methodParameterTypes = method.GetParameters().Select(parameter => parameter.ParameterType).ToArray();
			
      if (methodParameterTypes.Length != parameterTypes.Length)
        return false;

			// Types are compared by their ToString text, so two distinct types printing the same
			// name would count as equal.
			for (int i = 0; i < methodParameterTypes.Length; i++)
	      if (methodParameterTypes[i].ToString() != parameterTypes[i].ToString())
	        return false;

      return true;
    }

    public static IEnumerable<Type> AllInterfaces(this Type target) 
    {
      foreach (Type IF in target.GetInterfaces()) {
        yield return IF;

        // Interfaces reachable by several paths are yielded more than once; nothing removes
        // duplicates.
        foreach (Type childIF in AllInterfaces(IF)) {
          yield return childIF;
        }
      }
		}
    
    public static IEnumerable<MethodInfo> AllMethods(this Type target)
    {
      List<Type> types = target.AllInterfaces().ToList();

      types.Add(target);

      return types.SelectMany(type => type.GetMethods(), (type, method) => method);
    }
  }
}
