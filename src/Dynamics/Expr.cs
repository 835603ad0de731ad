using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Fentevan.Dynamics {
    public static class Expr {
        /// <summary>
        ///     Returns a member info for a simple expression
        /// </summary>
        public static MemberInfo Info<TModel>(Expression<Func<TModel, object>> expression) {
            return InfoCore(expression);
        }

        /// <summary>
        ///     Returns a member info for a simple action expression
        /// </summary>
        public static MemberInfo Info<TModel>(Expression<Action<TModel>> expression) {
            return InfoCore(expression);
        }

        /// <summary>
        ///     Returns a member info for a simple expression
        /// </summary>
        public static MemberInfo Info(Expression<Func<object>> expression) {
            return InfoCore(expression);
        }

        /// <summary>
        ///     Returns a member info for a simple action expression
        /// </summary>
        public static MemberInfo Info(Expression<Action> expression) {
            return InfoCore(expression);
        }

        /// <summary>
        ///     Returns a member info for a simple lambda expression
        /// </summary>
        public static MemberInfo Info(LambdaExpression expression) {
            return InfoCore(expression);
        }

        /// <summary>
        ///     Returns the name of a member
        /// </summary>
        public static String Name<TModel>(Expression<Func<TModel, object>> expression) {
            return Info(expression).Name;
        }

        /// <summary>
        ///     Returns the name of a member
        /// </summary>
        public static String Name(Expression<Func<object>> expression) {
            return Info(expression).Name;
        }

        /// <summary>
        ///     Returns the name of a member
        /// </summary>
        public static String Name(LambdaExpression expression) {
            return Info(expression).Name;
        }

        /// <summary>
        ///     Returns a function to map expressions to a name of a member
        /// </summary>
        public static Func<Expression<Func<TModel, object>>, string> Mapper<TModel>() {
            return Name;
        }

        private static MemberInfo InfoCore(LambdaExpression expression) {
            Expression body = expression.Body;

            // Value-type members are boxed when returned as object, so the Convert wrapper is
            // removed first; only one level of conversion is unwrapped.
            if (body.NodeType == ExpressionType.Convert)
                body = ((UnaryExpression) body).Operand;

            // Only the outermost member counts: x => x.A.B yields B.
            if (body.NodeType == ExpressionType.MemberAccess)
                return ((MemberExpression) body).Member;

            if (body.NodeType == ExpressionType.Call)
                return ((MethodCallExpression) body).Method;

            // Constants, new-expressions and other shapes are rejected.
            throw new ArgumentOutOfRangeException("expression", string.Format("Expected expression to be MemberAccess or Call (possibly wrapped in Convert), but was {0}", body.NodeType));
        }
    }
}
