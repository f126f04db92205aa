/*
 * A ComponentCommand subclass that adds no behaviour; its constructors only pass an optional
 * provider and depth to the base, and the parameterless one passes a null provider.
 */
using MelveLor.Commands;

namespace MelveLor.Alarm.Commands
{
    public class UpdateList : ComponentCommand
    {
        public UpdateList()
            : base((ICommandProvider)null)
        {
        }
        public UpdateList(ICommandProvider provider) : base(provider)
        {
        }
        public UpdateList(ICommandProvider provider, int depth)
            : base(provider, depth)
        {
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Returns a new instance with the same provider and depth.
        /// </summary>
        public override object Clone()
        {
            return new UpdateList(Provider, Depth);
        }
    }
}
