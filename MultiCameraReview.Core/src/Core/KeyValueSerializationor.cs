/*
 * Turns the public instance properties of a public class into line-based text and back: a fixed
 * first line, optional ';' comment lines, one '[TypeName].Configuration' header, then one
 * 'Name=value;' line per primitive, string or enum property. ToKeyValueObject reads that layout
 * into a new T and matches lines to properties by name, so both methods must keep the same header
 * text and '\r\n' line breaks.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using MultiCameraReview.Common;
using MultiCameraReview.Core.Extentions;

namespace MultiCameraReview.Core.Core
{
    public static class KeyValueSerializationor
    {
        private static readonly Type stringtype = typeof(string);
        private static readonly string configHeader = "MultiReview Configuration File.";
        private const string classHeader = "].Configuration";

        public static string ToKeyValueString<T>(T t)
        {
            var type = typeof (T);
            // IsPublic is false for nested types, so even a public nested class is rejected and
            // reaches the exception.
            if (type.IsClass && type.IsPublic)
            {
                var sb = new StringBuilder();
                sb.AppendLine(configHeader);
                var serializationDescription = t.GetCustermAttribute<SerializationDescriptionAttribute>();
                if (serializationDescription != null)
                {
                    sb.AppendLine(string.Format(";{0}", serializationDescription.Description));
                }
                sb.AppendLine(string.Format("[{0}].Configuration", type.Name));
                var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                if (properties.Any())
                {
                    properties.ForEach(property =>
                    {
                        if (property.PropertyType.IsEnum)
                        {
                            var genarateType = property.PropertyType.Assembly.GetType(property.PropertyType.FullName, true, true);
                            // Written as a comment line starting with ';', which the reader skips
                            // because its ';' sits at index 0.
                            sb.AppendLine(string.Format(";{0} can set a value in:{1}", property.Name, genarateType.EnumValuesToString(";")));
                        }
                        if (property.PropertyType.IsPrimitive || property.PropertyType == stringtype || property.PropertyType.IsEnum)
                        {
                            // Other types, such as DateTime or class-typed properties, write no
                            // line and are never restored; a null string writes 'Name=;'.
                            sb.AppendLine(string.Format("{0}={1};", property.Name, property.GetValue(t, null)));
                        }
                    });
                }
                // Lines end in "\r\n" on every platform, as ToKeyValueObject splits them.
                return sb.ToString().Replace(Environment.NewLine, "\r\n");
            }
            throw new Exception("this Type " + type.Name + " isn't serializable");
        }

        public static bool ToKeyValueObject<T>(this string content, out T t)
        {
            t = default(T);
            var type = typeof(T);
            content = content.Replace(configHeader, string.Empty);
            var lines = content.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Exactly one line may start with '['; no header line also leads to the exception
            // below.
            if (lines.Count(o => o.IndexOf("[", StringComparison.Ordinal) == 0) == 1)
            {
                var headerline = lines.FirstOrDefault(o => o.IndexOf("[", StringComparison.Ordinal) == 0);
                if (headerline != null && headerline.Replace("[", string.Empty).Replace(classHeader, string.Empty) != type.Name)
                {
                    throw new Exception("configruation file header is not Eques TypeName of T");
                }
                t = Activator.CreateInstance<T>();
                // An out parameter cannot be used inside a lambda, so this local is used instead;
                // for a reference type both point to one object.
                var ttmp = t;
                var classlineindex = lines.IndexOf(headerline);
                // Keeps lines after the header with ';' past index 1 and '=' past index 0, e.g.
                // 'Width=640;' (';' at 9); comment lines and the header are dropped.
                var propertyconfig = lines.Where(o => o.IndexOf(";", StringComparison.Ordinal) > 1 && o.IndexOf("=", StringComparison.Ordinal) > 0
                                && o.IndexOf("[", StringComparison.Ordinal) != 0 && lines.IndexOf(o) > classlineindex).ToList();
                if (propertyconfig.Any())
                {
                    propertyconfig.ForEach(o =>
                    {
                        // Every ';' is removed before splitting, so 'Width=640;' gives
                        // ['Width','640']; names with no matching public property are ignored.
                        var kv = o.Replace(";", string.Empty).Split(new[] { "=" }, StringSplitOptions.None);
                        var proeprtyName = kv[0];
                        var proeprtyValue = kv[1];
                        var pro = type.GetProperty(proeprtyName, BindingFlags.Instance | BindingFlags.Public);
                        if (pro != null)
                        {
                            if (pro.PropertyType.IsEnum)
                            {
                                var genType = pro.PropertyType.Assembly.GetType(pro.PropertyType.FullName, true, true);
                                // Enum.IsDefined with a string matches member names only, so a
                                // known name is parsed and anything else, numeric text included,
                                // becomes 0.
                                pro.SetValue(ttmp,
                                    Enum.IsDefined(genType, proeprtyValue) ? Enum.Parse(genType, proeprtyValue) : Enum.Parse(genType, "0"), null);
                            }
                            else
                            {
                                // Convert.ChangeType parses the text into the property type; text
                                // it cannot convert throws out of this method.
                                pro.SetValue(ttmp, Convert.ChangeType(proeprtyValue, pro.PropertyType), null);
                            }

                        }
                    });
                }
                return true;
            }
            throw new Exception("in this configuration file contains more than one config entity");
        }
    }
}
