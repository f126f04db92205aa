/*
 * Static services that turn parsed markup into live objects. They choose a builder for each
 * element and resolve an element name and namespace URI to a CLR type through registered namespace
 * mappings. They create instances directly or through a designer host, and set properties, events
 * and collection members by reflection and TypeConverters. All state is static and shared by every
 * caller, and AddMapping must register a namespace URI before its elements can resolve.
 * Conversions from markup text use one fixed culture rather than the thread's culture, so parsing
 * does not vary between machines.
 */
using System;
using System.Collections;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Reflection;

namespace MelveLor.Forms.Internals
{
	internal class InstanceFactory
	{
		/// <summary>
		/// Maps a namespace URI to the CLR namespaces searched, in order, for its element names.
		/// </summary>
		private static Hashtable _nsMappings = new Hashtable();
		/// <summary>
		/// Keyed by namespace URI, a slash and the element name; only successful resolutions are
		/// stored here.
		/// </summary>
		private static Hashtable _typeCache = new Hashtable();
		/// <summary>
		/// Properties per Type, used only while no designer host is set.
		/// </summary>
		private static Hashtable _propertiesCache = new Hashtable();

		/// <summary>
		/// Named references by ID; ClearLocals replaces the table.
		/// </summary>
		private static Hashtable _locals = new Hashtable();
		private static Hashtable _resources = null;
		private static bool _callEndInit = true;

		/// <summary>
		/// When set, components are created and found through the host.
		/// </summary>
		private static IDesignerHost _host = null;

        // internationale Kultur Invariant
        private static CultureInfo m_SerializationCulture = new CultureInfo( 1033 );

		internal static void ClearLocals()
		{
			_locals = new Hashtable();
		}

		/// <summary>
		/// A sited component under a host is not stored, since LookupReference finds it through the
		/// host; any other object replaces an earlier entry with the same ID.
		/// </summary>
		internal static void AddReference(string ID, object obj)
		{
			IComponent comp = obj as IComponent;
			if(_host == null || comp == null || comp.Site == null)
			{
				if (_locals.ContainsKey(ID))
				{
					_locals.Remove(ID);
				}
				_locals.Add(ID, obj);
			}
		}

		internal static Hashtable Resources
		{
			get
			{
				return _resources;
			}
			set
			{
				// The previous table is cleared in place before being replaced, so any other
				// holder of that instance sees it emptied.
				if (_resources != null)
				{
					_resources.Clear();
				}
				_resources = value;
			}
		}

		internal static bool CallEndInit
		{
			get
			{
				return _callEndInit;
			}
			set
			{
				_callEndInit = value;
			}
		}

		internal static void SetDesignerHost(IDesignerHost host)
		{
			_host = host;
		}

		/// <summary>
		/// Search order: local references, then the host's IReferenceService, then the host
		/// container's components by name. A null ID or a miss returns null.
		/// </summary>
		public static object LookupReference(string ID)
		{
			object obj = null;
			if (ID != null)
			{
				obj = _locals[ID];
				if (obj == null && _host != null)
				{
					IReferenceService rs = (IReferenceService)_host.GetService(typeof(IReferenceService));
					if (rs != null)
					{
						obj = rs.GetReference(ID);
					}
					else
					{
						obj = _host.Container.Components[ID];
					}
				}
			}
			return obj;
		}

		internal static Type LookupType(string typeName)
		{
			// Throws when the type is not found, and matches the name ignoring case.
			return System.Type.GetType(typeName, true, true);
		}

		internal static object CallMethod(object obj, Type type, string name, object[] args)
		{
			object ret = null;
			BindingFlags flags = BindingFlags.InvokeMethod;

			// A null target means a static call, so static public members are added to the binding
			// flags.
			if(obj == null)
			{
				flags |= (BindingFlags.Static | BindingFlags.Public);
			}

			ret = type.InvokeMember(name, flags, null, obj, args);
			return ret;
		}

		internal static BuilderBase GetBuilder(BuilderBase parent, MarkupElement element)
		{
			BuilderBase builder = null;
			// Elements in the library's own namespace URI map to reference or type builders by
			// name; any other name there yields null.
			if ("http://www.torrerel.com/DTD/WFML" == element.NamespaceURI)
			{
				if ("var" == element.Name)
				{
					builder = new ReferenceBuilder(parent, element);
				}
				else if ("type" == element.Name)
				{
					builder = new TypeBuilder(parent, element);
				}
			}
			else
			{
				// A dotted name picks a member builder: for Button.Text the second part, Text,
				// goes to a property builder, and for method.Refresh a method builder gets
				// Refresh. Segments past the second are ignored, and a name starting with a dot
				// falls through to ObjectBuilder.
				int pos = element.Name.IndexOf('.');
				if (pos > 0)
				{
					string[] split = element.Name.Split('.');
					if (split[0] == "method")
					{
						builder = new MethodBuilder(parent, element, split[1]);
					}
					else
					{
						builder = new PropertyObjectBuilder(parent, element, split[1]);
					}
				}
				else
				{
					builder = new ObjectBuilder(parent, element);
				}
			}
			return builder;
		}

		internal static void AddMapping(string xmlns, string[] mappings)
		{
			_nsMappings[xmlns] = mappings;
		}

		/// <summary>
		/// Creates an instance of a type by invoking its constructor with an argument.
		/// </summary>
		/// <param name="type">The type to create an instance of.</param>
		/// <param name="val">The value to pass to the constructor.</param>
		/// <returns>The newly-created object.</returns>
		private static object CreateInstanceFromConstructor(Type type, object val)
		{
			object[] attr = new object[1];
			object obj = null;
			attr[0] = val;
			obj = Activator.CreateInstance(type, attr);
			return obj;
		}

		/// <summary>
		/// Creates an instance of the specified type from an XML attribute.
		/// </summary>
		/// <param name="type">The type to create.</param>
		/// <param name="val">The XML value.</param>
		/// <returns></returns>
		internal static object CreateInstanceFromArgument(Type type, object val)
		{
			// Tries three routes in turn, each only if the previous one gave null. First the
			// target type's converter from the value's type, using the fixed culture; then the
			// value type's converter to the target; last a constructor taking the value. val must
			// not be null, since its type is read.
			object obj = null;
			if (type != null)
			{
                // Testen, ob Typ auch in der source type gewandelt werden kann
				TypeConverter converter = TypeDescriptor.GetConverter(type);
                if( converter != null && converter.CanConvertFrom( val.GetType() ) )
				{
					obj = converter.ConvertFrom( null, m_SerializationCulture, val );
				}

				if (obj == null)
				{
					converter = TypeDescriptor.GetConverter(val.GetType());
					if (converter != null && converter.CanConvertTo(type))
					{
						obj = converter.ConvertTo(val, type);
					}
					if (obj == null)
					{
						obj = CreateInstanceFromConstructor(type, val);
					}
				}
			}
			return obj;
		}

		internal static void AddObjectToCollection(object parent, object obj)
		{
			MethodInfo method = null;
			try
			{
				// GetMethod with the argument type lets the default binder pick an Add overload
				// the object fits. If that lookup throws, the catch scans the public instance Add
				// methods and takes the first whose first parameter accepts the object.
				Type type = parent.GetType();
				method = type.GetMethod("Add", new Type[] {obj.GetType()});
			}
			catch (Exception)
			{
				// try to find method that takes a baseclass of whatever the object is.
				MethodInfo[] mil = parent.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public);
				foreach (MethodInfo mi in mil)
				{
					if ("Add" == mi.Name && mi.GetParameters()[0].ParameterType.IsAssignableFrom(obj.GetType()))
					{
						method = mi;
						break;
					}
				}
			}

			// Without a suitable single-parameter Add, the object is silently not added.
			if (method != null)
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1)
				{
					if (parameters[0].ParameterType.IsAssignableFrom(obj.GetType()))
					{
						method.Invoke(parent, new object[] {obj});
					}
				}
			}
		}

		internal static object CreateInstance(Type type, string ID)
		{
			object obj = null;
			if (type != null)
			{
				// Under a host, components are made as designer components: a non-empty ID reuses
				// an existing reference or names the new component, and an empty ID leaves naming
				// to the host. Otherwise an object already registered under the ID is reused
				// before one is built with the parameterless constructor.
				if (_host != null && typeof(IComponent).IsAssignableFrom(type))
				{
					if (string.Empty != ID)
					{
						if ((obj = LookupReference(ID)) == null)
						{
							obj = _host.CreateComponent(type, ID);
						}
					}
					else
					{
						obj = _host.CreateComponent(type);
					}
				}
				else if ((obj = LookupReference(ID)) == null)
				{
					obj = Activator.CreateInstance(type);
				}
			}
			return obj;
		}

		private static string[] GetNamespaces(string namespaceURI)
		{
			string[]	ns = null;
			if (_nsMappings.ContainsKey(namespaceURI))
			{
				ns = (string[])_nsMappings[namespaceURI];
			}
			return ns;
		}

		private static Type GetTypeFromCache(string name, string namespaceURI)
		{
			// Key example: namespace URI ns and name Button give ns/Button.
			return (Type)_typeCache[namespaceURI + "/" + name];
		}

		private static PropertyDescriptorCollection GetPropertiesFromCache(Type type)
		{
			return (PropertyDescriptorCollection)_propertiesCache[type];
		}

		private static void AddTypeToCache(Type type, string name, string namespaceURI)
		{
			_typeCache[namespaceURI + "/" + name] = type;
			// The type's properties are cached together with the type.
			_propertiesCache[type] = TypeDescriptor.GetProperties(type);
		}

		private static void AddPropertiesToCache(Type type, PropertyDescriptorCollection properties)
		{
			_propertiesCache[type] = properties;
		}

		internal static void AddRefernceAssembly(System.Reflection.Assembly assembly)
		{
			// not used.
		}

		private static System.Reflection.Assembly[] GetLoadedAssemblies()
		{
			return System.AppDomain.CurrentDomain.GetAssemblies();
		}

		private static System.Type GetTypeFromAssembly(string assemblyName, string fullName)
		{
			Type target = null;
			foreach (System.Reflection.Assembly asm in GetLoadedAssemblies())
			{
				// Only the first assembly with this simple name is searched; if it lacks the type,
				// null is returned without trying other assemblies.
				if (assemblyName == asm.GetName().Name)
				{
					target = asm.GetType(fullName);
					break;
				}
			}
			return target;
		}

		internal static Type GetTypeFromAppDomain(string name, string ns)
		{
			Type target = null;
			// Example: name Button with ns System.Windows.Forms gives System.Windows.Forms.Button.
			string fullName = ns + "." + name;
			// Assemblies are searched in load order, and the first match wins.
			foreach (System.Reflection.Assembly asm in GetLoadedAssemblies())
			{
				target = asm.GetType(fullName);
				if (target != null)
				{
					break;
				}
			}
			return target;
		}

		internal static Type ResolveType(string name, string namespaceURI)
		{
			Type target = GetTypeFromCache(name, namespaceURI);
			if (target == null)
			{
				// Mapped namespaces are tried in registration order, and the first hit is cached.
				// An unmapped URI has no namespace list, so the loop throws and the catch returns
				// null. Misses are never cached, so they are searched again each time.
				try
				{
					string[] namespaces = GetNamespaces(namespaceURI);
					foreach (string ns in namespaces)
					{
						target = GetTypeFromAppDomain(name, ns);
						if (target != null)
						{
							AddTypeToCache(target, name, namespaceURI);
							break;
						}
					}
			
				}
				catch (Exception)
				{
					target = null;
				}
			}
			return target;
		}
		
		internal static PropertyDescriptorCollection ResolveProperties(object value, Type type)
		{
			// With a host, properties come from the instance so designer-supplied ones are
			// included, and they are not cached; without one they are cached per type.
			if(_host != null)
			{
				return TypeDescriptor.GetProperties(value);
			}
			else
			{
				PropertyDescriptorCollection properties = GetPropertiesFromCache(type);
				if (properties == null)
				{
					properties = TypeDescriptor.GetProperties(type);
					if (properties != null)
					{
						AddPropertiesToCache(type, properties);
					}
				}
				return properties;
			}
		}
		
		internal static void SetPropertyValue(object obj, string propName, object val)
		{
			if (obj != null)
			{
				// An existing property is tried first, then, for a string value, an event of the
				// same name. val must not be null when the property exists, since its type is
				// read.
				PropertyDescriptor prop = ResolveProperties(obj, obj.GetType())[propName];
				if (prop != null)
				{
					if (prop.PropertyType.IsAssignableFrom(val.GetType()))
					{
                        // A value with the @SFCRes: prefix is replaced by the resource stored
                        // under the remaining text, so @SFCRes:Logo reads key Logo. A missing
                        // resource leaves the text itself as the value.
                        if ( val.ToString().StartsWith( "@SFCRes:" ) && _resources != null )
                        {
                            object res = _resources[ val.ToString().Substring( 8 ) ];
                            if ( res != null )
                            {
                                prop.SetValue( obj, res );
                            }
                            else
                            {
                                prop.SetValue( obj, val );
                            }
                        }
                        else
                        {
                            prop.SetValue( obj, val );
                        }
					}
					else
					{
						// A value not assignable to the property goes through the property type's
						// string converter with the fixed culture, for example Red for a Color
						// property. Without such a converter only a resource reference can supply
						// the value, and a null result leaves the property unchanged.
						TypeConverter converter = TypeDescriptor.GetConverter(prop.PropertyType);
						object ob = null;

                        // feste Einstellung der Kultur statt System
						if( converter != null && converter.CanConvertFrom( typeof( string ) ) )
						{
							ob = converter.ConvertFrom( null, m_SerializationCulture, val );
                            if ( ob != null )
							{
								prop.SetValue(obj, ob);
							}
						}
						else if (_resources != null && val.ToString().StartsWith("@SFCRes:"))
						{
							ob = _resources[val.ToString().Substring(8)];

                            if ( ob != null )
							{
								prop.SetValue(obj, ob);
							}
						}
					}
				}
				else if (val.GetType() == typeof(string))
				{
					SetEventValue(obj, propName, val as string);
				}
			}
		}
		
		internal static void SetEventValue(object obj, string propName, string val)
		{
			EventDescriptor @event = TypeDescriptor.GetEvents(obj)[propName];
			if (@event != null)
			{
				// The value names a handler as reference ID and method, as in form1.OnClick.
				// Values without exactly one dot, or with an unknown reference, are ignored.
				// CreateDelegate binds to the instance method ignoring case and throws if no such
				// method exists.
				string[] split = val.Split('.');
				if (split.Length == 2)
				{
					object src = LookupReference(split[0]);
					if (src != null)
					{
						Delegate d = Delegate.CreateDelegate(@event.EventType, src, split[1], true);
						@event.AddEventHandler(obj, d);
					}
				}
			}
		}

		internal static object ConvertTo(Type type, object val)
		{
			object obj = null;
			// An assignable value is returned as is. Otherwise the value's converter is tried
			// first, then the target's converter with the fixed culture; null means neither could
			// convert.
			if (type.IsAssignableFrom(val.GetType()))
			{
				obj = val;
			}
			else
			{
				TypeConverter converter = TypeDescriptor.GetConverter(val);
				if (converter != null && converter.CanConvertTo(type))
				{
					obj = converter.ConvertTo(val, type);
				}
				if (obj == null)
				{
					converter = TypeDescriptor.GetConverter(type);
                    // feste Einstellung der Kultur statt System
					if( converter != null && converter.CanConvertFrom( val.GetType() ) )
					{
						obj = converter.ConvertFrom( null, m_SerializationCulture, val );
					}
				}
			}
			return obj;
		}
		
		internal static void SetDefaultPropertyValue(object obj, string val)
		{
			if (obj != null)
			{
				// Uses the property marked by DefaultPropertyAttribute; an object without one is
				// left unchanged.
				PropertyDescriptor prop = TypeDescriptor.GetDefaultProperty(obj);
				if (prop != null)
				{
					InstanceFactory.SetValueAsString(prop, obj, val);
				}
			}
		}
	
		internal static void SetValueAsString(PropertyDescriptor prop, object obj, string val)
		{
			// String properties take the text as is; others need a converter from string, and
			// without one nothing is set.
			if (prop.PropertyType != typeof(string))
			{
				TypeConverter converter = TypeDescriptor.GetConverter(prop.PropertyType);
				if (converter.CanConvertFrom(typeof(string)))
                {
                    // feste Einstellung der Kultur statt System
					object o = converter.ConvertFrom( null, m_SerializationCulture, val );
					prop.SetValue(obj, o);
                }
			}
			else
			{
				prop.SetValue(obj, val);
			}
		}
	}
}
