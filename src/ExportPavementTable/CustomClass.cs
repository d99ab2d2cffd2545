using System;
using System.Collections;
using System.ComponentModel;

namespace BelriRio.ExportPavementTable
{
  /// <summary>
  /// A list of CustomProperty items that presents each item to a property grid as its own property,
  /// so the grid shows whatever entries were added instead of members declared on this class.
  /// </summary>
  public class CustomClass : CollectionBase, ICustomTypeDescriptor
  {
    public void Add(CustomProperty Value)
    {
      List.Add(Value);
    }

    /// <summary>
    /// Removes only the first property whose name matches, and returns straight after removing it
    /// so the enumeration of List is not continued on a modified collection. An unknown name
    /// changes nothing.
    /// </summary>
    public void Remove(string Name)
    {
      foreach (CustomProperty prop in List)
      {
        if (prop.Name == Name)
        {
          List.Remove(prop);
          return;
        }
      }
    }

    public CustomProperty this[int index]
    {
      get { return (CustomProperty)List[index]; }
      set { List[index] = value; }
    }

    // Begin custom code to support ICustomTypeDescriptor interface

    // Implementation of type-level methods

    public String GetClassName()
    {
      // Passing true skips this type's own custom descriptor, so these type-level calls return the
      // default reflected information rather than recursing back into this class.
      return TypeDescriptor.GetClassName(this, true);
    }

    public AttributeCollection GetAttributes()
    {
      return TypeDescriptor.GetAttributes(this, true);
    }

    public String GetComponentName()
    {
      return TypeDescriptor.GetComponentName(this, true);
    }

    public TypeConverter GetConverter()
    {
      return TypeDescriptor.GetConverter(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      return TypeDescriptor.GetDefaultProperty(this, true);
    }

    public object GetEditor(Type editorBaseType)
    {
      return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return TypeDescriptor.GetEvents(this, attributes, true);
    }

    public EventDescriptorCollection GetEvents()
    {
      return TypeDescriptor.GetEvents(this, true);
    }

    // Give this type some properties
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      // One descriptor per stored item, in list order. The grid can group items by Category, and
      // an empty collection yields an empty grid.
      PropertyDescriptor[] newProps = new PropertyDescriptor[Count];
      for (int i = 0; i < Count; i++)
      {
        CustomProperty prop = (CustomProperty)this[i];
        // Each descriptor keeps a reference to the same CustomProperty object, so edits made in
        // the grid are written back into the item held by this collection.
        newProps[i] = new CustomPropertyDescriptor(ref prop, attributes);
      }

      return new PropertyDescriptorCollection(newProps);
    } // GetProperties

    public PropertyDescriptorCollection GetProperties()
    {
      // This overload returns the reflected properties of the collection type, not the custom
      // items. Only the attribute-filtered overload above exposes the items.
      return TypeDescriptor.GetProperties(this, true);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      // Every descriptor reads and writes its own CustomProperty and ignores the component, so
      // this collection is reported as the owner for all of them.
      return this;
    }

    // End added code to support the ICustomTypeDescriptor interface

  }

  /// <summary>
  /// Gives a string property a drop-down of suggested values while still allowing free text,
  /// because GetStandardValuesExclusive returns false.
  /// </summary>
  internal class PropertyConverter : StringConverter
  {
    TypeConverter.StandardValuesCollection defaultRelations = new TypeConverter.StandardValuesCollection(new string[] { "" });

    public PropertyConverter( ref string[] strArray)
    {
      // The array passed in replaces the single-entry default list, and the drop-down shows its
      // entries in array order.
      defaultRelations = new TypeConverter.StandardValuesCollection(strArray);
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return false;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return defaultRelations;
    }
  }//PropertyConverter

  /// <summary>
  /// One grid entry. Name is used as both its display name and its description, and it is also the
  /// key that CustomClass.Remove matches on.
  /// </summary>
  public class CustomProperty
  {
    private string sCategory = string.Empty;
    private string sName = string.Empty;
    private object objValue;
    private TypeConverter theConverter;

    public CustomProperty(string sCategory, string sName, object objValue, TypeConverter theConverter)
    {
      this.sCategory = sCategory;
      this.sName = sName;
      this.objValue = objValue;
      this.theConverter = theConverter;
    }

    public TypeConverter typeConverter
    {
      get { return theConverter; }
      set { theConverter = value; }
    }

    public string Category
    {
      get { return sCategory; }
    }

    public string Name
    {
      get { return sName; }
    }

    public object Value
    {
      get { return objValue; }
      set { objValue = value; }
    }
  }

  /// <summary>
  /// Exposes one CustomProperty to the property grid. The value lives in the CustomProperty object,
  /// not on the component the grid passes in.
  /// </summary>
  public class CustomPropertyDescriptor : PropertyDescriptor
  {
    private CustomProperty m_Property;

    public CustomPropertyDescriptor(ref CustomProperty myProperty, Attribute[] attrs)
      : base(myProperty.Name, attrs)
    {
      m_Property = myProperty;
    }

    // Return the type converter
    public override TypeConverter Converter
    {
      // May be null, in which case the grid falls back to the default behaviour for the value's
      // type.
      get { return m_Property.typeConverter; }
    }

    // Indicates whether reset will change the value of the component
    public override bool CanResetValue(object component)
    {
      return false;
    }

    public override Type ComponentType
    {
      // Returning null is possible here because GetValue and SetValue never use the component
      // argument.
      get { return null; }
    }

    public override object GetValue(object component)
    {
      return m_Property.Value;
    }

    public override string Description
    {
      get { return m_Property.Name; }
    }

    public override string Category
    {
      get { return m_Property.Category; }
    }

    public override string DisplayName
    {
      get { return m_Property.Name; }
    }

    public override bool IsReadOnly
    {
      get { return false; }
    }

    public override void ResetValue(object component)
    {
    } // ResetValue

    // Determines a value indicating whether the value of this property needs to be persisted. In other words, it indicates whether the state of the property is distinct from when the component is first instantiated. If there is no default value specified, this property will always be persisted.
    public override bool ShouldSerializeValue(object component)
    {
      // Always false, so the grid never shows these values in bold as changed from a default.
      return false;
    }

    public override void SetValue(object component, object value)
    {
      m_Property.Value = value;
    }

    // The type of the property’s value
    public override Type PropertyType
    {
      // Taken from the current value, so a property holding a null value reports object here. The
      // reported type can also change after SetValue stores a value of another type.
      get { return m_Property.Value != null ? m_Property.Value.GetType() : typeof(object); }
    }
  }
}
