/*
 * A designer component that wraps one process data item and republishes its Change event as its
 * own, with itself as sender. Initialisation follows ISupportInitialize: BeginInit detaches event
 * agents and property bindings in run mode, and EndInit, outside design mode, attaches agents,
 * bindings and the item once, guarded by m_bInitialized. Dispose reverses this by detaching and
 * disposing the item and then disposing both collections.
 */
using System;


using System.Windows.Forms;


using MelveLor.DataAccess;

using System.ComponentModel;

using MelveLor.Forms.Internals;

using MelveLor.Internals.DataAccess;

using MelveLor.Project;



namespace MelveLor.Forms

{
	/// <summary>

	/// Summary description for ItemServer.

	/// </summary>

	[System.ComponentModel.Description("Komponente zum Zugriff auf einen Prozesswert ohne bestimmte Interpretation")]

	[

	System.ComponentModel.DefaultEvent( "Change" )

	]

	public class ItemServer
		: System.ComponentModel.Component,
			System.ComponentModel.ISupportInitialize,
			MelveLor.Forms.IEventAgentProvider,
			MelveLor.Forms.IVariableContainer
	{

		private bool									m_bInitialized;

		private MelveLor.DataAccess.Item				m_Item = new MelveLor.DataAccess.Item();

		EventAgentCollection							_eventAgents = new EventAgentCollection();

		PropertyBindingCollection						_propertyBindings = new PropertyBindingCollection();



		/// <summary>
		/// Adding itself to the container lets the container dispose this component together with
		/// it.
		/// </summary>
		public ItemServer( System.ComponentModel.IContainer container )

		{

			///

			/// Erforderlich für die Unterstützung des Windows.Forms-Komponenten-Designers

			///

			container.Add( this );

			InitializeComponent();

		}



		public ItemServer()

		{

			///

			/// Erforderlich für die Unterstützung des Windows.Forms-Komponenten-Designers

			///

			InitializeComponent();

		}



		#region ISupportInitialize Members



		public void BeginInit()

		{

			// Cleared so the following EndInit attaches again even after an earlier
			// initialisation.
			m_bInitialized = false;



			if( ProjectInfo.IsInRunMode )

			{

				_eventAgents.DetachEvents();

				_propertyBindings.DetachItems();

			}

		}

		// attach item

		public void EndInit()

		{

			if( !ProjectInfo.IsInDesignMode )

			{

				// The flag stops a second EndInit from attaching agents and bindings twice.
				if( m_bInitialized == false )

				{

					_eventAgents.AttachEvents( this );

					_propertyBindings.Initialize( this );

					AttachItem();

					

					m_bInitialized = true;

				}

			}

		}



		#endregion



		//Clean up any resources being used.

		protected override void Dispose( bool disposing )

		{

			DisposeItem();



			if( !this.DesignMode )

			{

				_eventAgents.DetachEvents();

			}

			_eventAgents.Dispose();

			_propertyBindings.Dispose();

			base.Dispose( disposing );

		}



		#region Eigenschaften

		/// <summary>
		/// Content serialisation makes the designer write the item's own properties into the
		/// existing instance, as the property has no setter.
		/// </summary>
		[

			Category( "MelveLor" ),

			DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),

			System.ComponentModel.Description("Anbindung an die Prozessdatenbank\n")

		]

		public MelveLor.DataAccess.Item VWItem

		{ get { return m_Item; } }



		#endregion



		#region Ereignisse

		[

			Category( "MelveLor" ),

			System.ComponentModel.Description("Wird ausgelöst, wenn der Wert im Variablenkern geändert wurde")

		]

		public event MelveLor.DataAccess.ChangeHandler Change

		{

			add

			{

				// base.Events is needed here: the public Events property of this class hides
				// Component.Events, the EventHandlerList keyed by ChangeEvent.
				base.Events.AddHandler( ChangeEvent, value );

			}

			remove

			{

				base.Events.RemoveHandler( ChangeEvent, value );

			}

		}



		/// <summary>
		/// A single static key shared by all instances; each instance keeps its own handlers in its
		/// own EventHandlerList.
		/// </summary>
		static readonly object ChangeEvent = new object();



		protected virtual void OnChange( object sender, MelveLor.DataAccess.ChangeEventArgs e )

		{

			// Forwards the item's event with this component as sender, so handlers see the
			// ItemServer instead of the item.
			ChangeHandler handler = ( ChangeHandler )base.Events[ ChangeEvent ];

			if( handler != null )

				handler( this, e );

		}



		#endregion



		#region Member der Basisklasse

		void AttachItem()

		{

			if( m_Item == null )

				return;



			// Removing before adding keeps exactly one subscription even when AttachItem runs
			// repeatedly, e.g. from EndInit and later from AttachItems.
			m_Item.Change -= new MelveLor.DataAccess.ChangeHandler( OnChange );

			m_Item.Change += new MelveLor.DataAccess.ChangeHandler( OnChange );



			if( !m_Item.IsAttached )

				m_Item.Attach();

		}



		void DetachItem()

		{

			if( m_Item == null )

				return;



			m_Item.Change -= new ChangeHandler( OnChange );

			m_Item.Detach();

		}



		void DisposeItem()

		{

			if( m_Item == null )

				return;



			// Unsubscribes and detaches before disposing, so no Change reaches OnChange from a
			// disposed item.
			DetachItem();

			m_Item.Dispose();

		}



		#endregion



		#region Komponenten-Designer-generierter Code

		/// <summary>

		/// Diese Methode ist für die Unterstützung des Designers erforderlich.

		/// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.

		/// </summary>

		private void InitializeComponent()

		{

		}

		#endregion



		#region IVWExtenderProvider-Mitglieder



		public virtual System.Type[] GetSupportedEventAgents()

		{

			// Lists ItemEventAgent as the single agent type offered for this component.
			return( new Type[] { typeof( ItemEventAgent ) } );

		}



		public virtual string GetDefaultEvent()

		{

			// Matches the DefaultEvent attribute on the class.
			return( "Change" );

		}



		[

		Category( "MelveLor" ),

		Description( "Verknüpft die Ereignisse der Komponente mit Funktionen" ),

		DesignerSerializationVisibility( DesignerSerializationVisibility.Content )

		]

		public EventAgentCollection Events

		{

			get

			{

				return( _eventAgents );

			}

			set

			{

				_eventAgents = value;

			}

		}



		[

		Category( "MelveLor" ),

		Description( "Bindet Eigenschaftenwerte an Laufzeitdaten" ),

		DesignerSerializationVisibility( DesignerSerializationVisibility.Content )

		]

		public PropertyBindingCollection PropertyBindings

		{

			get

			{

				return _propertyBindings;

			}

		}



		#endregion

		/// <summary>

		/// Öffentliche Methode zum Attachen der Item-Elemente

		/// </summary>

		public void AttachItems()

		{

			// Does nothing on an already attached item; DetachItems below mirrors this for the
			// detached state.
			if( !this.m_Item.IsAttached )

			{

				AttachItem();

			}

		}

		/// <summary>

		/// Öffentliche Methode zum Detachen der Item-Elemente

		/// </summary>

		public void DetachItems()

		{

			if( this.m_Item.IsAttached )

			{

				DetachItem();

			}

		}

	}

}
