using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;

namespace HelperClasses
{
  /// <summary>
  /// One property that a PropertyBag shows: its name, type, category, description and default
  /// value, and optionally the editor and type converter the grid uses for it.
  /// </summary>
  public class PropertySpec
  {
    public PropertySpec(string name, Type type)
      : this(name, type, null, null, null) { }

    public PropertySpec(string name, Type type, string category, string description, object defaultValue)
      : this(name, type, category, description, defaultValue, null, null) { }

    public PropertySpec(string name, string typeName, string category, string description, object defaultValue)
      : this(name, Type.GetType(typeName, true), category, description, defaultValue) { }

    public PropertySpec(string name, Type type, string category, string description, object defaultValue, Type editor, Type typeConverter)
    {
      Name = name;
      PropertyType = type;
      Category = category;
      Description = description;
      DefaultValue = defaultValue;
      EditorType = editor;
      ConverterType = typeConverter;
    }

    public string Name { get; set; }
    public Type PropertyType { get; set; }
    public string Category { get; set; }
    public string Description { get; set; }
    public object DefaultValue { get; set; }
    public Type EditorType { get; set; }
    public Type ConverterType { get; set; }
    /// <summary>More attributes of the property, for example ReadOnlyAttribute.Yes.</summary>
    public Attribute[] Attributes { get; set; }
  }

  /// <summary>
  /// The property being read or written and its value; a GetValue handler sets Value.
  /// </summary>
  public class PropertySpecEventArgs : EventArgs
  {
    public PropertySpecEventArgs(PropertySpec property, object val)
    {
      Property = property;
      Value = val;
    }

    public PropertySpec Property { get; private set; }
    public object Value { get; set; }
  }

  /// <summary>
  /// The properties of a bag, in display order; IndexOf finds one by name.
  /// </summary>
  public class PropertySpecCollection : Collection<PropertySpec>
  {
    public int IndexOf(string name)
    {
      for (int i = 0; i < Count; i++)
        if (this[i].Name == name)
          return i;
      return -1;
    }
  }

  /// <summary>
  /// An object whose properties are the PropertySpecs in Properties. A PropertyGrid shows them, and
  /// reads and writes their values through the GetValue and SetValue events.
  /// </summary>
  public class PropertyBag : ICustomTypeDescriptor
  {
    private readonly PropertySpecCollection properties = new PropertySpecCollection();

    public PropertySpecCollection Properties
    {
      get { return properties; }
    }

    public event PropertySpecEventHandler GetValue;
    public event PropertySpecEventHandler SetValue;

    protected virtual void OnGetValue(PropertySpecEventArgs e)
    {
      if (GetValue != null)
        GetValue(this, e);
    }

    protected virtual void OnSetValue(PropertySpecEventArgs e)
    {
      if (SetValue != null)
        SetValue(this, e);
    }

    /// <summary>
    /// Describes one PropertySpec to the grid; reading and writing go to the bag's events.
    /// </summary>
    private class PropertySpecDescriptor : PropertyDescriptor
    {
      private readonly PropertyBag bag;
      private readonly PropertySpec spec;

      public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attributes)
        : base(spec.Name, attributes)
      {
        this.bag = bag;
        this.spec = spec;
      }

      public override Type ComponentType { get { return bag.GetType(); } }
      public override bool IsReadOnly { get { return Attributes.Matches(ReadOnlyAttribute.Yes); } }
      // A property given its editor's class as type holds what the editor returns, of any type.
      public override Type PropertyType { get { return typeof(UITypeEditor).IsAssignableFrom(spec.PropertyType) ? typeof(object) : spec.PropertyType; } }

      public override object GetValue(object component)
      {
        PropertySpecEventArgs e = new PropertySpecEventArgs(spec, spec.DefaultValue);
        bag.OnGetValue(e);
        return e.Value;
      }

      public override void SetValue(object component, object value)
      {
        bag.OnSetValue(new PropertySpecEventArgs(spec, value));
      }

      public override bool CanResetValue(object component)
      {
        return spec.DefaultValue != null && !spec.DefaultValue.Equals(GetValue(component));
      }

      public override void ResetValue(object component)
      {
        SetValue(component, spec.DefaultValue);
      }

      public override bool ShouldSerializeValue(object component)
      {
        return CanResetValue(component);
      }
    }

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
      foreach (PropertySpec spec in properties)
      {
        List<Attribute> attrs = new List<Attribute>();
        if (spec.Category != null)
          attrs.Add(new CategoryAttribute(spec.Category));
        if (spec.Description != null)
          attrs.Add(new DescriptionAttribute(spec.Description));
        if (spec.EditorType != null)
          attrs.Add(new EditorAttribute(spec.EditorType, typeof(UITypeEditor)));
        // Callers pass the editor's base type in the converter's place; only a real converter is used.
        if (spec.ConverterType != null && typeof(TypeConverter).IsAssignableFrom(spec.ConverterType))
          attrs.Add(new TypeConverterAttribute(spec.ConverterType));
        if (spec.Attributes != null)
          attrs.AddRange(spec.Attributes);
        descriptors.Add(new PropertySpecDescriptor(spec, this, attrs.ToArray()));
      }
      return new PropertyDescriptorCollection(descriptors.ToArray());
    }

    public PropertyDescriptorCollection GetProperties() { return GetProperties(new Attribute[0]); }
    public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
    public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
    public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
    public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
    public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
    public PropertyDescriptor GetDefaultProperty() { return properties.Count > 0 ? GetProperties()[0] : null; }
    public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
    public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
    public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
    public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
  }
}
