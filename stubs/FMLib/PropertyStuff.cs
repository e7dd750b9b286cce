// Stand-in for the maker's FMLib library, which can't be had: a small working replacement
// written from what this program calls.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace FMLib.PropertyStuff
{
    public enum Units
    {
        Standard,
        Metric
    }

    /// <summary>
    /// The units, for the whole program, in which MetricDistanceConverter shows and reads distances.
    /// </summary>
    public static class MetricConverter
    {
        public static Units Units { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class FormattingAttribute : Attribute
    {
        public readonly string Format;

        public FormattingAttribute(string format)
        {
            Format = format;
        }
    }

    /// <summary>
    /// Shows a double with the property's FormattingAttribute format (plain when it has none) and
    /// reads a typed number back.
    /// </summary>
    public class FormattingConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double)
                return ((double)value).ToString(Format(context), culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        protected static string Format(ITypeDescriptorContext context)
        {
            FormattingAttribute attribute = Find<FormattingAttribute>(context);
            return attribute == null ? null : attribute.Format;
        }

        protected static T Find<T>(ITypeDescriptorContext context) where T : Attribute
        {
            if (context == null || context.PropertyDescriptor == null)
                return null;
            return (T)context.PropertyDescriptor.Attributes[typeof(T)];
        }
    }

    // The trailing underscore keeps "in" from being a keyword; the unit's name is shown without it.
    public enum DistanceUnits
    {
        in_,
        mm
    }

    /// <summary>
    /// The unit in which a distance is shown in Standard and in Metric units.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DistanceUnitsAttribute : Attribute
    {
        public readonly DistanceUnits Standard;
        public readonly DistanceUnits Metric;

        public DistanceUnitsAttribute(DistanceUnits standard, DistanceUnits metric)
        {
            Standard = standard;
            Metric = metric;
        }
    }

    /// <summary>
    /// Distances are held in inches, and shown and read in the current Units with the unit that the
    /// property's DistanceUnitsAttribute names (in and mm when it has none). A typed value that
    /// ends in a unit's name is read in that unit.
    /// </summary>
    public class MetricDistanceConverter : FormattingConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double)
            {
                DistanceUnits unit = Unit(context);
                return ((double)value * PerInch(unit)).ToString(Format(context), culture) + " " + Name(unit);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            DistanceUnits unit = Unit(context);
            text = text.Trim();
            foreach (DistanceUnits typed in Enum.GetValues(typeof(DistanceUnits)))
            {
                if (text.EndsWith(Name(typed)))
                {
                    unit = typed;
                    text = text.Substring(0, text.Length - Name(typed).Length);
                }
            }
            return (double)base.ConvertFrom(context, culture, text.Trim()) / PerInch(unit);
        }

        static DistanceUnits Unit(ITypeDescriptorContext context)
        {
            DistanceUnitsAttribute attribute = Find<DistanceUnitsAttribute>(context);
            if (MetricConverter.Units == Units.Metric)
                return attribute == null ? DistanceUnits.mm : attribute.Metric;
            return attribute == null ? DistanceUnits.in_ : attribute.Standard;
        }

        static double PerInch(DistanceUnits unit)
        {
            return unit == DistanceUnits.mm ? 25.4 : 1.0;
        }

        static string Name(DistanceUnits unit)
        {
            return unit.ToString().TrimEnd('_');
        }
    }

    /// <summary>
    /// An enum converter that shows a value's Description where it has one.
    /// </summary>
    public class EnumDescConverter : EnumConverter
    {
        public EnumDescConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                FieldInfo field = EnumType.GetField(value.ToString());
                DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (description != null)
                    return description.Description;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
