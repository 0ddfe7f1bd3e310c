using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.WebUITestStudio.Scheduling.Data;
using Telerik.WebUITestStudio.Scheduling.Data.DataProviders;
using Xunit;

namespace Telerik.WebUITestStudio.Scheduling.Data.Tests
{
    /// <summary>
    /// The rules the service's jobs rest on: provider selection, marked and committed changes,
    /// updates by key, deletion and step results of each kind.
    /// </summary>
    [Collection("scheduling database")]
    public class RuleTests
    {
        private readonly SchedulingDatabase database;

        public RuleTests(SchedulingDatabase database)
        {
            this.database = database;
        }

        private MachineDB ReadMachine(Guid id)
        {
            return this.database.NewManager().CurrentProvider.GetObjects<MachineDB>().Where(x => x.ID == id).FirstOrDefault();
        }

        [Fact]
        public void CurrentProvider_IsTheOneRegisteredUnderProviderKey()
        {
            DataManager manager = new DataManager(new NamedProvider("Archive"));

            // The provider passed in is the default: ProviderKey is its key.
            Assert.Equal("Archive", manager.ProviderKey);
            Assert.Same(manager.Providers["Archive"], manager.CurrentProvider);

            // A null key falls back to "DefaultProvider", under which no provider was registered.
            manager.ProviderKey = null;
            Assert.Equal("DefaultProvider", manager.ProviderKey);
            Assert.Throws<KeyNotFoundException>(() => manager.CurrentProvider);
            Assert.IsType<OpenAccessDataProvider>(this.database.NewManager().CurrentProvider);
        }

        [Fact]
        public void MarkForSave_IsWrittenOnlyByCommitAddedData()
        {
            DataProviderBase provider = this.database.NewManager().CurrentProvider;
            MachineDB machine = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-4" };

            provider.MarkForSave(machine);
            Assert.Null(this.ReadMachine(machine.ID));

            provider.CommitAddedData();
            Assert.Equal("agent-4", this.ReadMachine(machine.ID).NetworkName);
        }

        [Fact]
        public void ClearUnSavedData_DropsMarkedObjectsAndPutsBackStoredValues()
        {
            DataProviderBase provider = this.database.NewManager().CurrentProvider;
            MachineDB stored = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-5" };
            provider.Save(stored);
            MachineDB marked = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-6" };
            provider.MarkForSave(marked);
            stored.NetworkName = "renamed";

            provider.ClearUnSavedData();
            provider.CommitAddedData();

            Assert.Equal("agent-5", stored.NetworkName);
            Assert.Equal("agent-5", this.ReadMachine(stored.ID).NetworkName);
            Assert.Null(this.ReadMachine(marked.ID));
        }

        [Fact]
        public void Save_OfANewObjectCarryingAStoredId_UpdatesThatRecord()
        {
            // The service rebuilds a known run result as a new object carrying only its ID.
            RunResultDB first = new RunResultDB { ID = Guid.NewGuid(), TestListName = "Smoke" };
            this.database.NewManager().CurrentProvider.Save(first);

            this.database.NewManager().CurrentProvider.Save(new RunResultDB { ID = first.ID, TestListName = "Smoke, rerun" });

            RunResultDB read = Assert.Single(this.database.NewManager().CurrentProvider.GetObjects<RunResultDB>().Where(x => x.ID == first.ID));
            Assert.Equal("Smoke, rerun", read.TestListName);
        }

        [Fact]
        public void Save_OfAChangedStoredObject_WritesTheChange()
        {
            DataProviderBase provider = this.database.NewManager().CurrentProvider;
            MachineDB machine = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-7", DBState = 0 };
            provider.Save(machine);

            MachineDB loaded = provider.GetObjects<MachineDB>().Where(x => x.ID == machine.ID).First();
            Assert.Same(machine, loaded);
            loaded.DBState = 2;
            provider.Save(loaded);

            Assert.Equal((short)2, this.ReadMachine(machine.ID).DBState);
        }

        [Fact]
        public void Delete_RemovesTheRunAndItsPlaceInTheMachinesList()
        {
            DataProviderBase provider = this.database.NewManager().CurrentProvider;
            MachineDB machine = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-8" };
            RunDB run = provider.CreateRun();
            run.MachineDBs.Add(machine);
            machine.RunDB.Add(run);
            provider.Save(machine);

            provider.Delete(run);

            DataProviderBase reader = this.database.NewManager().CurrentProvider;
            Assert.Null(reader.GetObjects<RunDB>().Where(x => x.ID == run.ID).FirstOrDefault());
            Assert.Empty(reader.GetObjects<MachineDB>().Where(x => x.ID == machine.ID).First().RunDB);
        }

        [Fact]
        public void StepResults_AreReadBackAsTheirOwnKindsWithTheTestResultsTheyHold()
        {
            // The service rebuilds each step by its kind: a logical step with its child result, a
            // test run as a step with that test's result.
            TestResultDB test = new TestResultDB { TestResultId = Guid.NewGuid(), TestName = "Checkout" };
            test.StepResults.Add(new AutomationStepResultDB { ID = Guid.NewGuid(), TestStepNumber = 1 });
            test.StepResults.Add(new LogicalStepResultDB { ID = Guid.NewGuid(), TestStepNumber = 2, IsLoop = true, ChildTestResult = new TestResultDB { TestName = "Loop body" } });
            test.StepResults.Add(new TestAsStepResultDB { ID = Guid.NewGuid(), TestStepNumber = 3, TestAsStepResult = new TestResultDB { TestName = "Log in" } });
            RunResultDB result = new RunResultDB { ID = Guid.NewGuid() };
            result.TestResultDBs.Add(test);
            this.database.NewManager().CurrentProvider.Save(result);

            TestResultDB read = this.database.NewManager().CurrentProvider.GetObjects<RunResultDB>().Where(x => x.ID == result.ID).First().TestResultDBs[0];

            Assert.IsType<AutomationStepResultDB>(read.StepResults[0]);
            LogicalStepResultDB logical = Assert.IsType<LogicalStepResultDB>(read.StepResults[1]);
            Assert.True(logical.IsLoop);
            Assert.Equal("Loop body", logical.ChildTestResult.TestName);
            Assert.Null(logical.InnerTestResult);
            Assert.Equal("Log in", Assert.IsType<TestAsStepResultDB>(read.StepResults[2]).TestAsStepResult.TestName);
        }

        [Fact]
        public void CreateOrUpdateDataBase_OnAnExistingDatabase_KeepsItsData()
        {
            MachineDB machine = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-9" };
            this.database.NewManager().CurrentProvider.Save(machine);

            DataBaseOperations.CreateOrUpdateDataBase(this.database.ConnectionString, DataBases.MSSQL);

            Assert.Equal("agent-9", this.ReadMachine(machine.ID).NetworkName);
        }

        /// <summary>A provider registered under a key of its own; DataManager only reads its key.</summary>
        private class NamedProvider : DataProviderBase
        {
            private readonly string key;

            public NamedProvider(string key)
            {
                this.key = key;
            }

            public override string ProviderKey
            {
                get { return key; }
            }

            public override RunResultDB CreateRunResult() { throw new NotSupportedException(); }
            public override RunDB CreateRun() { throw new NotSupportedException(); }
            public override void Save(object objToSave) { throw new NotSupportedException(); }
            public override void MarkForSave(object objToSave) { throw new NotSupportedException(); }
            public override IQueryable<T> GetObjects<T>() { throw new NotSupportedException(); }
            public override void Delete(object objToDelete) { throw new NotSupportedException(); }
            public override void MarkForDelete(object objToDelete) { throw new NotSupportedException(); }
            public override void CommitAddedData() { throw new NotSupportedException(); }
            public override void ClearUnSavedData() { throw new NotSupportedException(); }
            public override void Dispose() { }
        }
    }
}
