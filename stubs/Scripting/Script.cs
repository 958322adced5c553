// Stand-in for the maker's scripting plug-in (DeltaShell.Plugins.Scripting): a named piece of Python
// code, its members, and the summary of the members of a piece of code.
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace DeltaShell.Plugins.Scripting
{
    public class Script
    {
        public string Name { get; set; }

        public string Code { get; set; }
    }

    /// <summary>A def (method) or class of Python code, with its line number counted from 1.</summary>
    public class ScriptMemberInfo
    {
        public string Name { get; set; }

        public MemberTypes MemberType { get; set; }

        public int LineNumber { get; set; }
    }

    public static class ScriptingApplicationPlugin
    {
        private static readonly Regex Member = new Regex(@"^\s*(def|class)\s+(\w+)");

        public static IList<ScriptMemberInfo> GetScriptSummary(string code)
        {
            var members = new List<ScriptMemberInfo>();
            var lines = (code ?? "").Split('\n');
            for (var i = 0; i < lines.Length; i++)
            {
                var match = Member.Match(lines[i]);
                if (match.Success)
                {
                    members.Add(new ScriptMemberInfo
                    {
                        Name = match.Groups[2].Value,
                        MemberType = match.Groups[1].Value == "def" ? MemberTypes.Method : MemberTypes.TypeInfo,
                        LineNumber = i + 1
                    });
                }
            }
            return members;
        }
    }
}
