/*
 * Collects the element nodes of every test in the explorer's project into one tree on a
 * lowest-priority background thread, then shows it through the tree view's dispatcher. DoWork runs
 * the States values in declaration order, one per loop pass, and keeps the tree and the test
 * snapshot in fields between passes. Stop signals a shutdown event that is polled before each pass
 * and before each node.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using System.Threading;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
	internal class Worker
	{
		private AutoResetEvent _shutdownEvent;
		private Thread _thread;

		WPFElementExplorer _elExp = null;
		/// <summary>
		/// Advanced by integer increment after each pass, so the enum order is the execution order;
		/// moving past Complete reaches the default case and ends the loop.
		/// </summary>
		States State;
		private ElementsTree elements;
		private Test[] tests;
		private bool _synchronized;

		public Worker(WPFElementExplorer elExp)
		{
			_elExp = elExp;
		}

		public bool IsBusy
		{
			get
			{
				if (_thread == null)
				{
					return false;
				}

				return _thread.IsAlive;
			}
		}

		/// <summary>
		/// Each call replaces the shutdown event and the thread, so Stop only affects the most
		/// recent run.
		/// </summary>
		public void Start(bool synchronized = false)
		{
			_shutdownEvent = new AutoResetEvent(false);
			_synchronized = synchronized;

			State = States.Init;

			_thread = new Thread(DoWork);
			_thread.IsBackground = true;
			_thread.Priority = ThreadPriority.Lowest;

			_thread.Start();
		}

		public void Start(AsyncCallback readyCallBack)
		{
			_shutdownEvent = new AutoResetEvent(false);

			State = States.Init;

			_thread = new Thread(DoWorkAsync);
			_thread.IsBackground = true;
			_thread.Priority = ThreadPriority.Lowest;

			_thread.Start(readyCallBack);
		}

		public void Stop()
		{
			if (_shutdownEvent != null)
			{
				_shutdownEvent.Set();
			}

			if (_thread != null && _thread.IsAlive)
			{
				// Waits up to 2000 ms for the loop to see the event before aborting; any exception
				// from the abort is reported, not rethrown.
				if (!_thread.Join(2000))
				{
					// give the thread 2 seconds to stop
					// abort it
					try
					{
						_thread.Abort();
					}
					catch (Exception e)
					{
						TraceInfo.TestStudio.ReportException(e);
					}
				}
			}
		}

		public void DoWork()
		{
			while (true)
			{
				// A zero timeout polls the event without blocking, so shutdown is noticed at the
				// start of every pass.
				if (_shutdownEvent.WaitOne(0))
				{
					return;
				}

				switch (State)
				{
					case States.Init:

						elements = new ElementsTree(_elExp.Project);

						// make sure we don't generate code until we merge all elements :)
						_elExp.Project.DisableProjectCodeGen = true;

						tests = _elExp.Project.Tests.OfType<Test>().ToArray();
						break;

					case States.IterateTests:
						// get all the elements
						foreach (Test t in tests)
						{
							ElementNode[] nodes = t.GetElementNodes();

							foreach (ElementNode oldNode in nodes)
							{
								if (_shutdownEvent.WaitOne(0))
								{
									return;
								}

								if (oldNode.NodeData != null) // only for actual elements
								{
									// With a technology filter on, nodes without a descriptor are
									// skipped along with nodes of another technology type.
									if (!_elExp.ShowSpecificTechnologyType)
									{
										elements.Merge(oldNode);
									}
									else if (
										oldNode.AssociatedDescriptor != null &&
										oldNode.AssociatedDescriptor.TechnologyType ==
										_elExp.SpecificTechnologyType)
									{
										elements.Merge(oldNode);
									}
								}
							}
						}

						break;

					case States.Update:

						if (!_elExp.TempBinding)
						{
							_elExp.Project.Elements = elements;
						}

						_elExp.Project.DisableProjectCodeGen = false;

						// Both branches block the worker until VisualizeNodes has run on the UI
						// thread, so Complete never starts before the tree is shown.
						if (_synchronized)
						{
							_elExp.RadTreeListView.Dispatcher.Invoke(
								new Action(() => { VisualizeNodes(); }));
						}
						else
						{
							AutoResetEvent are = new AutoResetEvent(false);
							_elExp.RadTreeListView.Dispatcher.BeginInvoke(new Action(() =>
							{
								VisualizeNodes();
								are.Set();
							}));
							are.WaitOne();
						}

						break;

					case States.Complete:

						if (_elExp.Elements != null)
						{
							// generate project code for all the elements in the project.
							if (_elExp.BindElements)
							{
								_elExp.Project.RegenerateElementsCode();
							}
						}
						else
						{
							// this check is NEEDED to ensure that we don't chrash
							// WPF elementexplorer when it opening the Memory Profiling leak viewer
							// then closing quckly then opening again.
							_elExp.Elements = null;
						}

						break;

					default:
						return;
				}

				State += 1;
			}
		}

		private void VisualizeNodes()
		{
			_elExp.InitializeTree(elements);
			_elExp.Elements = elements;
			_elExp.UpdateStates();
		}

		/// <summary>
		/// The callback gets null once DoWork returns, whether it finished every state or stopped
		/// on shutdown.
		/// </summary>
		public void DoWorkAsync(object asynCallBack)
		{
			DoWork();

			if (asynCallBack != null)
			{
				((AsyncCallback)asynCallBack)(null);
			}
		}

		private enum States
		{
			Init,
			IterateTests,
			Update,
			Complete
		}
	}

}
