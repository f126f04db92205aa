using System;
using MelveLor.Internals.Trend;
using MelveLor;

namespace MelveLor.Trend
{
	/// <summary>
	/// Events bereitstellen und weiterleitung.
	/// a) RequestedTrendData (gefeuert vom Storage) mit den Daten der JobID
	/// b) RequestedTrendsData (gefeuert vom Storage) mit den Daten der JobID. Erweitung von a (Trend ist hier ein Array, in dem der Job besteht)
	/// c) NewTrendData von TrendDef
	/// d) NewTrendsData von TrendDef
	/// </summary>
	public class Archive:MelveLor.Internals.Trend.IArchive,IDisposable
	{

		#region Ereignisdeklaration
		
		public event TrendTickerHandler TrendTicker;
		public event NewTrendDataHandler NewTrendData;
		public event NewTrendsDataHandler NewTrendsData;
		public event RequestedTrendDataHandler RequestedTrendData;
		public event RequestedTrendsDataHandler RequestedTrendsData;
		#endregion

		
		#region Attribute
		MelveLor.Internals.Trend.CArchiveDefinition m_InternalArchive;
		/// <summary>
		/// One flag per trend index, true while this object listens for that trend's new data; null
		/// when no internal archive was found.
		/// </summary>
		bool[] m_bOnline;

		/// <summary>
		/// true, wenn das Archiv intern angelegt wurde. Dispose() wird dann ignoriert.
		/// </summary>
		bool m_bAutoDispose;

		bool m_bIsDisposed=false;
		#endregion


		#region Konstruktor

		/// <summary>
		/// Erstellt das interne Archiv mit dem entsprechenden Namen.
		/// </summary>
		/// <param name="name">Name des internen Archivs.</param>
		public Archive(string name)
		{
			// An unknown name leaves the archive null; every method then returns false or an empty
			// value instead of throwing.
			m_InternalArchive=CTrendSystem.GlobalInstance.FindArchive(name);
			if(m_InternalArchive!=null)
			{
				//wenn das Archiv da ist, dann müssen die Online-Variablen nachgezogen werden...
				m_bOnline=new bool[m_InternalArchive.CountTrends()];

				//das Archiv muss den Independent-Ereignissen angemeldet werden
				m_InternalArchive.OnInternalTicker+=new OnInternalArchiveTicker(OnInternalArchiveTicker);
				m_InternalArchive.AddArchiveObjekt(this);
			}
			m_bAutoDispose=false;
		}

		/// <summary>
		/// Internes Archiv wird per Attribut übergeben. Das bedeutet auch, dass die RT-Ticker registriert werden müssen
		/// und irgendwoher die Dispose-Methode des Archivs aufgerufen werden muss.
		/// </summary>
		/// <param name="InternalArchive">ArchivDefinition-Objekt aus dem internen Gedächtnis</param>
		internal Archive(MelveLor.Internals.Trend.CArchiveDefinition InternalArchive)
		{
			m_InternalArchive=InternalArchive;
			if(m_InternalArchive!=null)
			{
				//wenn das Archiv da ist, dann müssen die Online-Variablen nachgezogen werden...
				m_bOnline=new bool[m_InternalArchive.CountTrends()];

				//das Archiv muss den Independent-Ereignissen angemeldet werden
				m_InternalArchive.OnInternalTicker+=new OnInternalArchiveTicker(OnInternalArchiveTicker);
				m_InternalArchive.AddArchiveObjekt(this);
			}
			// Archives built internally ignore public Dispose and are released only by Destroy.
			m_bAutoDispose=true;

		}

		/// <summary>
		/// Aufräumen nach dem IDisposable-Pattern: meldet das Archiv-Objekt und alle Ereignisse
		/// vom internen Archiv und dessen Trends ab.
		/// </summary>
		/// <param name="bDisposing"></param>
		protected virtual void Dispose(bool bDisposing) 
		{ 
			if ( m_bIsDisposed == false) 
			{ 
				//zuerst die Referenz von der TrendDef entfernen
				if(m_InternalArchive!=null) m_InternalArchive.RemoveArchiveObjekt(this);

				//dann die Independent-Ereignisse, die aus dem Archiv gefeuert werden können
				if(m_InternalArchive!=null)
				{
					m_InternalArchive.OnInternalTicker-=new OnInternalArchiveTicker(OnInternalArchiveTicker);

					//jetzt kommen die Objektgebundene Ereignisse.
					CTrendDefinition[] td;
					m_InternalArchive.GetTrends(out td);
					if(td!=null)
					{
						foreach(CTrendDefinition t in td)
						{
							if(m_bOnline[t.Index])
								t.OnNewInternalTrendData-=new InternalNewTrendDataEventHandler(OnNewInternalTrendData);
						}
					}
				}

				lock(this) 
				{ 
					m_bIsDisposed = true; 

					try
					{ 
						//wenn das Objekt im Dispose stirbt, dann müssen die Finalizer nicht aufgerufen werden.
						if ( bDisposing ) GC.SuppressFinalize( this ); 
					}
					catch(Exception)
					{}
				}
			}
		}

		/// <summary>
		/// Implementieren der IDisposable für das RaldeRen-Archiv-Objekt.
		/// Methode ist nur für die Internals verfügbar, da ein Aufräumen des Archivs (zum Löschen) nur ein interner Aufruf ist
		/// </summary>
		internal void Destroy()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Public Dispose on an internally created archive does nothing.
		/// </summary>
		public void Dispose() 
		{ 
			//intern angelegte Archive werden nur über Destroy() aufgeräumt
			if(m_bAutoDispose)return;
			else Dispose( true ); 
			
		} 

		/// <summary>
		/// das ObjektStatus des IDispose patterns, das eine Zuweisung von einem disposed ObjektPointer z.B. vauVariable=CallingObject verhindern sollte
		/// </summary>
		public bool IsDisposed{get{return m_bIsDisposed;}}


		/// <summary>
		/// Verhindert einen Folgeaufruf nach einem Dispose.
		/// In VB.NET gibt es ein Problem, dass wenn im Programm ein frisch erzeugter Reference-Zeiger einem bestehendem, aber 'schon' disposed-Objekt 
		/// zugewisen wird, dass VB.NET das nicht bemerkt. Deshalb diese Vorsichtsmaßnahme
		/// </summary>
		protected internal void HandleDisposed() 
		{ 
			if ( m_bIsDisposed ) throw new ObjectDisposedException( base.GetType().FullName ); 
		}

		#endregion
		// StartRecording und StopRecording 
		// -> Internal-Archiv.Active darüber setzen

		#region Methoden

		public bool StartRecording()
		{
			HandleDisposed();
			if(m_InternalArchive==null)return false;
			m_InternalArchive.Active=true;
			return true;
		}

		public bool StopRecording()
		{
			HandleDisposed();
			if(m_InternalArchive==null)return false;
			m_InternalArchive.Active=false;
			return true;
		}

		public bool RecordOneSample(string trendName)
		{
			HandleDisposed();
			if(m_InternalArchive==null)return false;

			CTrendDefinition t=m_InternalArchive.FindTrend(trendName);
			if(t==null)return false;
			m_InternalArchive.RecordTrend(t,TimeTools.Now);
			return true;
		}

		public bool RecordOneSample(string[] trendNames)
		{
			bool bReturn=true;
			HandleDisposed();
			if(m_InternalArchive==null)return false;
			// Unknown names leave null entries in the array that is still passed on; the return
			// value is false, but the trends that were found are still recorded.
			CTrendDefinition[] t=new CTrendDefinition[trendNames.Length];
			for(int i=0;i<trendNames.Length;i++) 
			{
				t[i]=m_InternalArchive.FindTrend(trendNames[i]);
				if(t[i]==null)bReturn=false; //ein Trend nicht da, aber der Rest aufzeichnen
			}
			m_InternalArchive.RecordTrends( t,TimeTools.Now);
			return bReturn;
		}

		public bool Clear()
		{
			HandleDisposed();
			if(m_InternalArchive==null)return false;
			m_InternalArchive.Reset();
			return true;		
		}

		/// <summary>
		/// Steuert die Online-Verbindung der intern abgespeicherten Werte mit dem Event NewTrendData.
		/// Der Event-Kanal wird in das entsprechende TrendDef-Objekt eingetragen bzw. daraus entfernt.
		/// </summary>
		/// <param name="trend">Name des Trends, der reagieren soll</param>
		/// <param name="online">True, ein Event wird gesetzt. False, dass Event wird wieder entfernt</param>
		public void TrendOnline(string trend, bool online)
		{
			HandleDisposed();
			if(m_InternalArchive==null || m_bOnline==null)return;
			CTrendDefinition t=m_InternalArchive.FindTrend(trend);
			if(t==null)return;
			// Returning when the state already matches keeps the handler from being added twice or
			// removed without having been added.
			if(m_bOnline[t.Index]==online)return;
			//das eigene Eventhandling freischalten
			if(online)
				t.OnNewInternalTrendData+=new InternalNewTrendDataEventHandler(OnNewInternalTrendData);
			else
				t.OnNewInternalTrendData-=new InternalNewTrendDataEventHandler(OnNewInternalTrendData);

			//Markierung im Array eintragen
			m_bOnline[t.Index]=online;
		}

		/// <summary>
		/// wie das TrendOnline mit einem String-Array
		/// </summary>
		/// <param name="trends">Name der Trends, die reagieren sollen</param>
		/// <param name="online">True, das Event wird gesetzt. False, das Event wird entfernt</param>
		public void TrendOnline(string[] trends, bool online)
		{	
			HandleDisposed();
			for(int i=0;i<trends.Length;i++)
				TrendOnline(trends[i],online);
		}

		public bool AsyncGetTrendData(string trend,DateTime minTime,DateTime maxTime,string fileName)
		{
			HandleDisposed();
			// The request runs through the storage job queue; the result arrives later through
			// job_OnJobResult, and the true return means only that the job was queued.
			if(m_InternalArchive==null || m_bOnline==null)return false;
			CTrendDefinition td=m_InternalArchive.FindTrend(trend);
			if(td==null)
			{
				return false;
			}

			TrendJob job=new TrendJob(TrendJobType.Read,td.ID);
			job.TrendDef=td;
			job.FileName=fileName;
			job.MaxTime=maxTime;
			job.MinTime=minTime;
			job.OnJobResult+=new JobResultEventHandler(job_OnJobResult);

			MelveLor.Internals.Trend.BSC.Storage.AddJob(job);
			return true;
		}


		//Storagehandling: Ergebnis des TrendJobs weiterleiten
		void job_OnJobResult(TrendJobResultEventArgs e)
		{
			// Exceptions thrown by subscribers or by building the arguments are swallowed so the
			// storage side is never disturbed.
			try{this.Fire_RequestedData(this, new RequestedTrendDataEventArgs(e.MyJob.FileName,e.MyJob.MinTime,e.MyJob.MaxTime, e.MyJob.TrendDef.Name,e.MyJob.m_nValueCount, e.MyJob.m_objXValues,e.MyJob.m_objYValues,e.MyJob.m_objStates));
			}catch{}

		}
		#endregion


		#region Attributes

		public string Name 
		{
			get{HandleDisposed();return (m_InternalArchive==null)? "":m_InternalArchive.Name;}
		}

		public string Text 
		{
			get{HandleDisposed();return (m_InternalArchive==null)? "":m_InternalArchive.Text;}
		}

		public string LocalizableText 
		{
			get{HandleDisposed();return (m_InternalArchive==null)? "":m_InternalArchive.TextID;}
		}

		public string CurrentFile 
		{
			get{HandleDisposed();return (m_InternalArchive==null)? "":m_InternalArchive.Filename;}
			set{HandleDisposed();if(m_InternalArchive!=null)m_InternalArchive.Filename=value;}
		}
		public string XVariable 
		{
			get{HandleDisposed();return "";}
		}
		
		/// <summary>
		/// Das interne Modenmapping von enums an der Schnittstelle...nur die definierten Modi sind nach außen freigegeben.
		/// </summary>
		public SampleModes SampleMode
		{
			get
			{
				HandleDisposed();
				// Internal modes are mapped onto the three public ones; any mode not listed is
				// reported as SyncToKernel.
				if(m_InternalArchive==null) return SampleModes.TimeBase;
				switch(m_InternalArchive.SampleMode)
				{
					case RealSampleModes.Internal:
					case RealSampleModes.Synchron:
					case RealSampleModes.Trigger:
					case RealSampleModes.SaveAll:
					case RealSampleModes.Viewer:
					case RealSampleModes.SaveManually:
					case RealSampleModes.ChangeOnly:
						return SampleModes.SyncToKernel;
					case RealSampleModes.Asynchron:
						return SampleModes.TimeBase;
					case RealSampleModes.ChangeX:
						return SampleModes.XVariable;
				}
				return SampleModes.SyncToKernel;
			}
		}
		
		/// <summary>
		/// NUR für Legacy-Support. Direkter Zugriff aufs Member ist nicht erlaubt.
		/// </summary>
		public int ScanTime
		{
			get{HandleDisposed();return (m_InternalArchive==null)?0: m_InternalArchive.Scantime;}
		}
		public int MaxSamples
		{
			get{HandleDisposed();return (m_InternalArchive==null)? 0: m_InternalArchive.MaxSamples;}
		}
		public string FilePath
		{
			get{HandleDisposed();return "";}
			set{}
		}
		public Trends Trends
		{
			// Built even when the internal archive is null; Trends receives null then.
			get{HandleDisposed();return new Trends(m_InternalArchive);}
		}
		public DataFiles Files
		{
			get{HandleDisposed();return (m_InternalArchive==null)? null:new DataFiles(m_InternalArchive.Name);}
		}
		public CustomParameters Parameters
		{
			get{return null;}
		}
		
		public ArchiveNotes Notes
		{
			get{return null;}
		}
		
		#endregion
		
		#region Methods

		public void SetScanTime(int scanTime, bool saveToFile)
		{
			return;
		}
		#endregion

		#region Private-Tickerhandling


		/// <summary>
		/// Ticker-Weiterleitung des CArchivDefinition-Objektes
		/// </summary>
		/// <param name="nEventCode"></param>
		private void OnInternalArchiveTicker(int nEventCode)
		{
			try
			{
				TrendTickerEventArgs e=new TrendTickerEventArgs("",nEventCode);
				if(TrendTicker!=null)TrendTicker(this,e);
			}
			catch{}
		}

		/// <summary>
		/// Weiterleitung neuer Trenddaten an NewTrendData und NewTrendsData
		/// </summary>
		/// <param name="strTrend"></param>
		/// <param name="nValueCount"></param>
		/// <param name="objXValues"></param>
		/// <param name="objYValues"></param>
		/// <param name="objStates"></param>
		private void OnNewInternalTrendData(string strTrend, int nValueCount, object objXValues, object objYValues, object objStates)
		{
			try
			{
				if(NewTrendData!=null)
				{
					NewTrendDataEventArgs e= new NewTrendDataEventArgs(strTrend, nValueCount,   objXValues,    objYValues, objStates);
					NewTrendData(this, e);
				}
				if(NewTrendsData!=null)
				{
					// Single-trend data is also wrapped in one-element arrays so subscribers of
					// the plural event get the same data.
					string[] str=new string[]{strTrend};
					int[] nValueCounts=new int[]{nValueCount};
					object[] objXVals=new object[]{objXValues};
					object[] objYVals=new object[]{objYValues};
					object[] objStats=new object[]{objStates};
					NewTrendsDataEventArgs e= new NewTrendsDataEventArgs(str,nValueCounts,objXVals,objYVals,objStats);
					NewTrendsData(this,e);
				}
			}
			catch{}
		}

		#endregion

		#region Aufbereitete Events nach ID

		/// <summary>
		/// Stellt den Aufruf des einen und der anderen Eventmethode zusammen.
		/// </summary>
		/// <param name="sender">das sind immer das Archiv als sender und das passende EventArgs-Objekt</param>
		/// <param name="e">Fertiges EventObjekt mit Daten des Eventslots zum Weiterleiten.</param>
		private void Fire_RequestedData(object sender, RequestedTrendDataEventArgs e)
		{
			try
			{
				if(RequestedTrendData!=null)
				{
					RequestedTrendData(this,e);
				}

				// nun die mehrdimensionale Ausgabe
				if(RequestedTrendsData!=null)
				{
					string[] strTrends=new string[]{e.Trend};
					TrendSample[][] samples=new TrendSample[][]{e.Data};
					// The plural event gets the single result as one-element arrays, with 0 as its
					// first argument.
					RequestedTrendsDataEventArgs e1=new RequestedTrendsDataEventArgs(0, e.FileName, e.MinX, e.MaxX, strTrends, samples);
					RequestedTrendsData(this,e1);
				}
			}
			catch{}

		}
		#endregion
	}	
}
