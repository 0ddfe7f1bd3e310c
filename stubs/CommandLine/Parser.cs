// Stands in for CommandLine.Parser of the 1.x command-line parser library: Parser.Default and
// ParseArguments(args, options), which fills the options object and returns false (after writing
// the usage text to the error stream) on "--help", an unknown option, a missing value or a missing
// required option. Option names are matched case-sensitively, as the 1.x default settings do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CommandLine
{
    public class Parser
    {
        private static readonly Parser DefaultParser = new Parser(Console.Error);

        private readonly TextWriter helpWriter;

        private Parser(TextWriter helpWriter)
        {
            this.helpWriter = helpWriter;
        }

        public static Parser Default
        {
            get { return DefaultParser; }
        }

        public bool ParseArguments(string[] args, object options)
        {
            if (args == null) throw new ArgumentNullException("args");
            if (options == null) throw new ArgumentNullException("options");

            var optionProperties = GetOptionProperties(options.GetType());
            var helpMethod = GetHelpMethod(options.GetType());
            var given = new HashSet<PropertyInfo>();
            var ok = true;

            for (int i = 0; i < args.Length && ok; i++)
            {
                var arg = args[i];
                if (!arg.StartsWith("--", StringComparison.Ordinal) || arg.Length == 2)
                {
                    ok = false;
                    break;
                }

                var name = arg.Substring(2);
                string value = null;
                var equals = name.IndexOf('=');
                if (equals >= 0)
                {
                    value = name.Substring(equals + 1);
                    name = name.Substring(0, equals);
                }

                if (helpMethod != null && name == helpMethod.Value.Value.LongName)
                {
                    ok = false;
                    break;
                }

                var property = optionProperties.Where(p => p.Value.LongName == name).Select(p => p.Key).FirstOrDefault();
                if (property == null || given.Contains(property))
                {
                    ok = false;
                    break;
                }

                if (property.PropertyType == typeof(bool))
                {
                    // A switch: its presence sets it, it takes no value.
                    if (value != null)
                    {
                        ok = false;
                        break;
                    }

                    property.SetValue(options, true, null);
                    given.Add(property);
                    continue;
                }

                if (value == null)
                {
                    if (i + 1 >= args.Length || args[i + 1].StartsWith("--", StringComparison.Ordinal))
                    {
                        ok = false;
                        break;
                    }

                    value = args[++i];
                }

                ok = SetValue(options, property, optionProperties[property], value);
                given.Add(property);
            }

            if (ok)
            {
                ok = optionProperties.Where(p => p.Value.Required).All(p => given.Contains(p.Key));
            }

            if (!ok && helpMethod != null && this.helpWriter != null)
            {
                this.helpWriter.WriteLine(helpMethod.Value.Key.Invoke(options, null));
            }

            return ok;
        }

        internal static Dictionary<PropertyInfo, OptionAttribute> GetOptionProperties(Type type)
        {
            var result = new Dictionary<PropertyInfo, OptionAttribute>();
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attribute = (OptionAttribute)Attribute.GetCustomAttribute(property, typeof(OptionAttribute), true);
                if (attribute != null)
                {
                    result.Add(property, attribute);
                }
            }

            return result;
        }

        internal static KeyValuePair<MethodInfo, HelpOptionAttribute>? GetHelpMethod(Type type)
        {
            foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attribute = (HelpOptionAttribute)Attribute.GetCustomAttribute(method, typeof(HelpOptionAttribute), true);
                if (attribute != null)
                {
                    return new KeyValuePair<MethodInfo, HelpOptionAttribute>(method, attribute);
                }
            }

            return null;
        }

        private static bool SetValue(object options, PropertyInfo property, OptionAttribute attribute, string value)
        {
            var listAttribute = attribute as OptionListAttribute;
            if (listAttribute != null)
            {
                property.SetValue(options, value.Split(listAttribute.Separator).ToList(), null);
                return true;
            }

            try
            {
                property.SetValue(options, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
