/*
 * Keeps an ordered list of commands and runs it as a flat script. Condition entries, their ElseIf,
 * Else and EndCondition variants, and each entry's Depth together form nested if-blocks.
 * ExecuteCommands walks the list once and keeps two pieces of state: a global flag for whether
 * commands currently run, and a per-depth flag for whether a branch at that depth was already
 * taken. The converters let the designer write commands, conditions, component commands and the
 * whole collection as constructor calls. The collection's converter passes ToArray to the
 * ICommand[] constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Collections;

namespace MelveLor.Commands
{
    /// <summary>
    /// Serves commands whose only serialized constructor argument is the depth.
    /// </summary>
    internal class CommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);            
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is Command)
            {
                Command command = (Command)value;
                Type type = value.GetType();
                ConstructorInfo ctor;
                ctor = type.GetConstructor(new Type[] { typeof(int) });
                if (ctor != null)
                {
                    ConstructorInfo inv = ctor;
                    return new InstanceDescriptor(inv, new object[] { command.Depth });
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);            
        }
    }

    [TypeConverter(typeof(CommandCollectionConverter))]
    public class CommandCollection : CollectionBase, ICloneable
    {        
        public CommandCollection() { }

        /// <summary>
        /// This is the constructor that serialized designer code calls. Null entries are dropped by
        /// AddRange.
        /// </summary>
        public CommandCollection(ICommand[] commands)
        {
            AddRange(commands);
        }

        /// <summary>
        /// Add, Insert and Remove silently ignore null.
        /// </summary>
        public void Add(ICommand command)
        {
            if (command != null)
            {                
                List.Add(command);
            }
        }

        public void Insert(int index, ICommand command)
        {
            if (command != null)
            {
                List.Insert(index, command);
            }
        }

        public void Remove(ICommand command)
        {
            if (command != null)
            {
                List.Remove(command);
            }
        }

        public void AddRange(ICommand[] commands)
        {
            foreach (ICommand command in commands)
            {
                if (command != null)
                {
                    List.Add(command);
                }
            }
        }

        public ICommand this[int index]
        {
            get
            {
                return (ICommand)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns a new array, so changing it leaves the collection untouched.
        /// </summary>
        public ICommand[] ToArray()
        {
            ArrayList arrCommand = new ArrayList(this.List);
            return (ICommand[])arrCommand.ToArray(typeof(ICommand));
        }

        public void InitializeCommands()
        {
            foreach (ICommand command in List)
            {
                if(command != null)
                    command.Initialize();
            }
        }

        /// <summary>
        /// Example list, with depths in brackets: If(false)[0], A[1], Else[0], B[1],
        /// EndCondition[0]. The If stores false at slot 0 and stops execution. A is deeper and
        /// skipped. Else finds slot 0 false, sets it true and resumes execution. B runs.
        /// EndCondition keeps execution on.
        /// </summary>
        public void ExecuteCommands()
        {
            // This is false while the list is inside a branch that isn't taken.
            bool performCommand = true;
            // Indexed by depth, each slot records whether a branch at that depth has been taken.
            // Slot 0 is seeded so the top level starts out runnable.
            System.Collections.Generic.List<bool> conditionFulfilled = new System.Collections.Generic.List<bool>();
            conditionFulfilled.Add(true);

            int lastDepth = 0;
            foreach (ICommand command in this.List)
            {
                // While skipping, deeper entries are passed over entirely, without even updating
                // lastDepth. Entries at the same or a shallower depth are still examined, so an
                // Else or EndCondition at the block's depth can end the skip.
                if (command.Depth <= lastDepth || performCommand)
                {
                    // This adds one slot per step into a deeper level, so the list covers depths
                    // reached one level at a time.
                    if (command.Depth > lastDepth && conditionFulfilled.Count <= command.Depth)
                        conditionFulfilled.Add(true);

                    lastDepth = command.Depth;
                    if (command is Condition)
                    {
                        Condition reference = command as Condition;
                        // EndCondition turns execution back on without looking at any per-depth
                        // flag.
                        if (reference is EndCondition)
                            performCommand = true;
                        else if (reference is ElseCondition)
                        {
                            // When an earlier branch at this depth was taken, the Else is skipped.
                            // Otherwise it marks the depth as taken and runs.
                            if (conditionFulfilled[lastDepth])
                                performCommand = false;
                            else
                            {
                                conditionFulfilled[lastDepth] = !conditionFulfilled[lastDepth];
                                performCommand = conditionFulfilled[lastDepth];
                            }
                        }
                        else if (reference is ElseIfCondition)
                        {
                            // If no branch has been taken, flipping false to true and then ANDing
                            // with Evaluate leaves just Evaluate's result. Evaluate isn't called
                            // at all when an earlier branch was taken.
                            if (conditionFulfilled[lastDepth])
                                performCommand = false;
                            else
                            {
                                conditionFulfilled[lastDepth] = !conditionFulfilled[lastDepth];
                                conditionFulfilled[lastDepth] &= reference.Evaluate();
                                performCommand = conditionFulfilled[lastDepth];
                            }
                        }
                        else
                        {
                            // A plain condition opens a new block at this depth and overwrites
                            // whatever an earlier block left in the slot.
                            conditionFulfilled[lastDepth] = reference.Evaluate();
                            performCommand = conditionFulfilled[lastDepth];
                        }
                    }
                    else
                    {
                        // Entries that aren't conditions are examined even while skipping, but
                        // they execute only when execution is on.
                        if (performCommand)
                            command.Execute();
                    }
                }                
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Each entry is copied through its own Clone, giving a deep copy. A null clone is dropped
        /// by Add.
        /// </summary>
        public object Clone()
        {
            CommandCollection commands = new CommandCollection();
            foreach (ICommand command in this)
                commands.Add((ICommand)command.Clone());
            return commands;
        }
        #endregion
    }

    internal class CommandCollectionConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);            
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is CommandCollection)
            {
                CommandCollection commands = (CommandCollection)value;
                Type type = value.GetType();
                ConstructorInfo ctor;
                // This matches the ICommand[] constructor, so generated code rebuilds the
                // collection from a single array argument.
                ctor = type.GetConstructor(new Type[] {typeof(ICommand[])});
                if (ctor != null)
                {
                    ConstructorInfo inv = ctor;
                    return new InstanceDescriptor(inv, new object[] { commands.ToArray() });
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);                     
        }
    }

    /// <summary>
    /// Serializes a component command through its provider and depth. The provider object itself
    /// becomes the first constructor argument.
    /// </summary>
    internal class ComponentCommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);            
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is ComponentCommand)
            {
                ComponentCommand command = (ComponentCommand)value;
                Type type = value.GetType();
                ConstructorInfo ctor;
                ctor = type.GetConstructor(new Type[] { typeof(ICommandProvider), typeof(int) });
                if (ctor != null)
                {
                    ConstructorInfo inv = ctor;
                    return new InstanceDescriptor(inv, new object[] { command.Provider, command.Depth });
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);                     
        }
    }

    /// <summary>
    /// Only Depth is passed as a constructor argument for conditions.
    /// </summary>
    internal class ConditionConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);            
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is Condition)
            {
                Condition command = (Condition)value;
                Type type = value.GetType();
                ConstructorInfo ctor;
                ctor = type.GetConstructor(new Type[] { typeof(int) });
                if (ctor != null)
                {
                    ConstructorInfo inv = ctor;
                    return new InstanceDescriptor(inv, new object[] { command.Depth});
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);                     
        }
    }
}
