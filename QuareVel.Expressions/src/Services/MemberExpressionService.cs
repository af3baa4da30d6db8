/*
 * Reads the members that a lambda expression selects and reports their names, their declaring type
 * or their property type. Every public method first calls GetMemberInfos, which looks only at the
 * lambda body: a direct member access, a member access under one unary wrapper such as a
 * conversion, or the members of a new expression. FirstMemberName, AllMemberNames and
 * GetFullMemberName throw InvalidOperationException when nothing is found, while GetEntityType
 * returns null instead. No state is kept between calls.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Reflection;
using QuareVel.Expressions.Contracts.Services;

namespace QuareVel.Expressions.Services
{
    internal class MemberExpressionService : IMemberExpressionService
    {
        public string FirstMemberName(Expression expression)
        {
            MemberInfo[] members = GetMemberInfos(expression);
            // GetMemberInfos never returns null, so this throws only on an empty result, such as a
            // non-lambda expression or a method-call body.
            if (members == null || members.Length < 1) throw new InvalidOperationException();

            string firstMemberName = members.First().Name;
            return firstMemberName;
        }

        public string[] AllMemberNames(Expression expression)
        {
            MemberInfo[] members = GetMemberInfos(expression);
            if (members == null || members.Length < 1) throw new InvalidOperationException();

            string[] memberNames =
                members.
                Where(m => !string.IsNullOrEmpty(m.Name)).
                Select(m => m.Name).
                ToArray();

            return memberNames;
        }

        public string GetFullMemberName(Expression expression)
        {
            MemberInfo[] members = GetMemberInfos(expression);
            if (members == null || members.Length < 1) throw new InvalidOperationException();

            // Example: for p => p.Name on App.Person this yields "App.Person", so the joined
            // result below is "App.Person.Name".
            string objName = 
                members.
                Where(m => m.DeclaringType != null).
                Select(m => m.DeclaringType.FullName).
                FirstOrDefault();

            string propName = members.Select(m => m.Name).FirstOrDefault();
            
            return string.Join(".", objName, propName);
        }

        public Type GetEntityType(Expression expression)
        {
            MemberInfo[] members = GetMemberInfos(expression);
            // Fields and other non-property members are skipped; for p => p.Age with an int Age
            // this returns typeof(int).
            return members.
                Where(t => (t as PropertyInfo) != null).
                Cast<PropertyInfo>().
                Select(m => m?.PropertyType).
                FirstOrDefault();
        }

        private MemberInfo[] GetMemberInfos(Expression expression)
        {
            var members = new List<MemberInfo>();
            if (expression is LambdaExpression lambdaExpression)
            {
                if (lambdaExpression.Body is MemberExpression memberExp)
                {
                    if (memberExp != null) members.Add(memberExp.Member);
                }
                else if (lambdaExpression.Body is UnaryExpression)
                {
                    UnaryExpression unary 
                        = lambdaExpression.Body as UnaryExpression;

                    // Handles bodies such as x => (object)x.Id, where a boxing conversion wraps
                    // the member access; other operands add nothing.
                    memberExp = unary?.Operand as MemberExpression;
                    if (memberExp != null) members.Add(memberExp.Member);
                }
                else if (lambdaExpression.Body is NewExpression)
                {
                    var newExpression = lambdaExpression.Body as NewExpression;
                    // Members is null when a constructor call maps no arguments to members, and
                    // then nothing is added.
                    if (newExpression?.Members?.Any() == true) 
                        members.AddRange(newExpression.Members);
                }
            }
            
            return members.ToArray();
        }
    }
}
