/*
 * Walks up Target's base types to find the type that derives directly from Parent, and can return
 * that type's hash code.
 */
using System;


namespace TORROVEL
{
	/// <summary>
	/// タイプオブ
	/// </summary>
	public class Typeof
	{
	
		public static Type FindRootTree<Parent, Target>()
		{
			Type ReflectionClass = typeof(Target);
	
			// For C : B : A with Parent A, the loop records C, then B, stops at A and returns B.
			// If Target is Parent it returns Target, and if Parent is not an ancestor it returns
			// System.Object.
			for (Type type = ReflectionClass; type != null; type = type.BaseType)
			{
				if (type == typeof(Parent)) break;
				ReflectionClass = type;
			}
	
			return ReflectionClass;
		}

		public static int GetHashCode<Parent, Target>()
		{
			Type ReflectionClass = FindRootTree<Parent, Target>();

			return ReflectionClass.GetHashCode();

		}


		public static Type FindRootTree_T<Parent>(Type Target)
		{
			Type ReflectionClass = Target;

			for (Type type = ReflectionClass; type != null; type = type.BaseType)
			{
				if (type == typeof(Parent)) break;
				ReflectionClass = type;
			}

			return ReflectionClass;
		}

		public static int GetHashCode_T<Parent>(Type Target)
		{
			Type ReflectionClass = FindRootTree_T<Parent>(Target);

			return ReflectionClass.GetHashCode();

		}
	}


	
}
