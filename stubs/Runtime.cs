// A stand-in for Unity's script runtime, which is not here: the late-bound calls that scripts
// compiled from UnityScript make, with only the members that the game's scripts call.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime {
    public static class RuntimeServices {
        /// <summary>
        /// A negative index counts from the end.
        /// </summary>
        public static int NormalizeArrayIndex(Array array, int index) {
            return (index < 0) ? (index + array.Length) : index;
        }

        public static bool ToBool(object value) {
            return (value is bool) ? (bool)value : ((value is UnityEngine.Object) && (bool)(UnityEngine.Object)value);
        }

        /// <summary>
        /// The public field or property of that name.
        /// </summary>
        public static object GetProperty(object target, string name) {
            FieldInfo field = target.GetType().GetField(name);
            return (field != null) ? field.GetValue(target) : target.GetType().GetProperty(name).GetValue(target);
        }

        public static void SetProperty(object target, string name, object value) {
            FieldInfo field = target.GetType().GetField(name);
            if (field != null) {
                field.SetValue(target, value);
            }
            else {
                target.GetType().GetProperty(name).SetValue(target, value);
            }
        }

        /// <summary>
        /// Applies the operator to the operands' values, as their run-time types define it.
        /// </summary>
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs) {
            dynamic left = lhs;
            dynamic right = rhs;
            switch (operatorName) {
                case "op_LessThan":
                    return left < right;
                case "op_GreaterThan":
                    return left > right;
                case "op_Subtraction":
                    return left - right;
                default:
                    throw new NotSupportedException(operatorName);
            }
        }
    }
}

namespace UnityScript.Lang {
    public static class UnityRuntimeServices {
        /// <summary>
        /// Calls the target's public method of that name.
        /// </summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType) {
            return target.GetType().GetMethod(name).Invoke(target, args);
        }
    }
}
