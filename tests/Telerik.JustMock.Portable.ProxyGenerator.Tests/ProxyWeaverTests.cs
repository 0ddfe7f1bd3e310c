using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Telerik.JustMock.Core;
using Telerik.JustMock.Core.Behaviors;
using Telerik.JustMock.Core.StaticProxy;
using Xunit;

namespace Telerik.JustMock.Portable.ProxyGenerator.Tests
{
    public class ProxyWeaverTests : IDisposable
    {
        const string Usings = "using System; using Telerik.JustMock;\n";

        public void Dispose()
        {
            SampleAssembly.DeleteFolders();
        }

        const string CalculatorSource = Usings + @"
public class Calculator
{
    public Calculator(int seed) { }
    protected Calculator() { }
    public virtual int Add(int a, int b) { return a + b; }
    public virtual void Swap(ref int a, out string b) { b = ""swapped""; a = a * 10; }
    public virtual T Echo<T>(T value) { return value; }
}
public static class Sample
{
    public static object Make() { return Mock.Create<Calculator>(); }
}";

        static IEnumerable<TypeDefinition> Proxies(ModuleDefinition module)
        {
            return module.Types.Where(t => t.Namespace == "Telerik.JustMock.Proxies");
        }

        static bool HasBootstrapper(ModuleDefinition module)
        {
            return module.Types.Single(t => t.Name == "<Module>").Methods.Any(m => m.Name == ".cctor");
        }

        static MockMixin MixinOf(object mock)
        {
            return (MockMixin)mock.GetType().GetField("mixin_IMockMixin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mock);
        }

        [Fact]
        public void Weave_MockedClass_LoadedAssemblyRegistersProxyThroughBootstrapper()
        {
            var sample = new SampleAssembly(CalculatorSource);
            string errors;

            Assert.Equal(0, sample.Weave(out errors));
            Assert.Equal("", errors);

            var woven = sample.ReadWoven();
            Assert.True(HasBootstrapper(woven));
            var proxy = Proxies(woven).Single(t => t.BaseType.Name == "Calculator");
            Assert.Equal(new[] { "IMockMixin", "IMockReplicator", "IEventsMixin" }, proxy.Interfaces.Select(i => i.Name));
            // Both base constructors a derived type can call get a proxy constructor taking the mixin first.
            Assert.Equal(new[] { 1, 2 }, proxy.Methods.Where(m => m.IsConstructor).Select(m => m.Parameters.Count).OrderBy(n => n));

            var mock = SampleAssembly.Call(sample.Load(), "Make");

            Assert.Equal(proxy.FullName, mock.GetType().FullName);
            Assert.Equal("Calculator", mock.GetType().BaseType.Name);
            Assert.IsAssignableFrom<IMockReplicator>(mock);
            Assert.IsAssignableFrom<IEventsMixin>(mock);
            Assert.True(ProxySourceRegistry.IsTrialWeaver);
        }

        [Fact]
        public void Proxy_InterceptsCallsAndCallsOriginalThroughEmittedCaller()
        {
            var sample = new SampleAssembly(CalculatorSource);
            string errors;
            sample.Weave(out errors);
            var mock = SampleAssembly.Call(sample.Load(), "Make");
            var type = mock.GetType().BaseType;

            // The loose mixin answers default values; the original is not run.
            Assert.Equal(0, type.GetMethod("Add").Invoke(mock, new object[] { 2, 3 }));
            var swapArgs = new object[] { 4, null };
            type.GetMethod("Swap").Invoke(mock, swapArgs);
            Assert.Equal(new object[] { 4, null }, swapArgs);
            Assert.Null(type.GetMethod("Echo").MakeGenericMethod(typeof(string)).Invoke(mock, new object[] { "hi" }));

            // The mixin reached through the proxy's IMockMixin is the one the calls went to.
            var invocations = ((IMockMixin)mock).Invocations;
            Assert.Same(MixinOf(mock).Invocations, invocations);
            Assert.Equal(new[] { "Add", "Swap", "Echo" }, invocations.Select(i => i.Method.Name));
            Assert.Equal(new object[] { 2, 3 }, invocations[0].Args);
            Assert.Equal(typeof(string), ((MethodInfo)invocations[2].Method).ReturnType);

            Assert.Equal(5, invocations[0].InvokeOriginal());
            invocations[1].InvokeOriginal();
            Assert.Equal(new object[] { 40, "swapped" }, invocations[1].Args);
            Assert.Equal("hi", invocations[2].InvokeOriginal());
        }

        [Fact]
        public void Weave_InterfaceWithImplementsGenericClassAndDelegate_EachGetsItsProxy()
        {
            var sample = new SampleAssembly(Usings + @"
public interface IShape { double Area { get; } string Name(); }
public interface IExtra { void Ping(); }
public class Box<T> { public virtual T Get() { return default(T); } }
public delegate int Op(int a, ref int b);
public static class Sample
{
    public static object MakeShape() { return Mock.Create<IShape>(c => c.Implements<IExtra>()); }
    public static object MakeBox() { return Mock.Create<Box<string>>(); }
    public static object MakeOp() { return Mock.Create<Op>(); }
}");
            string errors;
            Assert.Equal(0, sample.Weave(out errors));
            var assembly = sample.Load();

            var shape = SampleAssembly.Call(assembly, "MakeShape");
            Assert.Equal(new[] { "IEventsMixin", "IExtra", "IMockMixin", "IMockReplicator", "IShape" }, shape.GetType().GetInterfaces().Select(i => i.Name).OrderBy(n => n));
            Assert.Equal(0.0, assembly.GetType("IShape").GetProperty("Area").GetValue(shape));
            assembly.GetType("IExtra").GetMethod("Ping").Invoke(shape, null);
            // Interface members have no original to call.
            Assert.Equal(new[] { "get_Area", "Ping" }, MixinOf(shape).Invocations.Select(i => i.Method.Name));
            Assert.All(MixinOf(shape).Invocations, i => Assert.Null(i.CallOriginal));

            var box = SampleAssembly.Call(assembly, "MakeBox");
            Assert.Equal(typeof(string), box.GetType().GetGenericArguments().Single());
            Assert.Equal(assembly.GetType("Box`1").MakeGenericType(typeof(string)), box.GetType().BaseType);

            var op = (Delegate)SampleAssembly.Call(assembly, "MakeOp");
            var opArgs = new object[] { 1, 2 };
            Assert.Equal(0, op.DynamicInvoke(opArgs));
            // The delegate is bound to a proxy of the backend interface emitted for the delegate type.
            Assert.Contains("Telerik.JustMock.DelegateBackends.Op", op.Target.GetType().GetInterfaces().Select(i => i.FullName));
            Assert.Equal(new object[] { 1, 2 }, MixinOf(op.Target).Invocations.Single().Args);
        }

        [Fact]
        public void Weave_AssemblyAttributes_AddMockedTypesAndStopTheWalkAtUnproxyableOnes()
        {
            var sample = new SampleAssembly(Usings + @"
[assembly: MockedType(typeof(Repository), Implements = new[] { typeof(IExtra) })]
[assembly: UnproxyableType(typeof(Connection))]
public interface IExtra { void Ping(); }
public class Repository { public virtual Item Find() { return null; } public virtual Connection Open() { return null; } }
public class Item { public virtual Detail Describe() { return null; } }
public class Detail { }
public class Connection { public virtual Channel Channel() { return null; } }
public class Channel { }
public static class Sample { }");
            string errors;
            Assert.Equal(0, sample.Weave(out errors));

            var proxied = Proxies(sample.ReadWoven()).Select(t => t.BaseType.Name).ToArray();
            Assert.Contains("Repository", proxied);
            // Types reached through virtual members are proxied too, except from the unproxyable one on.
            Assert.Contains("Item", proxied);
            Assert.Contains("Detail", proxied);
            Assert.DoesNotContain("Connection", proxied);
            Assert.DoesNotContain("Channel", proxied);
            var repositoryProxy = Proxies(sample.ReadWoven()).Single(t => t.BaseType.Name == "Repository");
            Assert.Contains("IExtra", repositoryProxy.Interfaces.Select(i => i.Name));
        }

        static string ManyMocks(int distinct, int calls)
        {
            var types = Enumerable.Range(0, distinct).Select(i => "public class Mocked" + i + " { public virtual void Run() { } }");
            var creates = Enumerable.Range(0, calls).Select(i => "Mock.Create<Mocked" + (i % distinct) + ">();");
            return Usings + string.Join("\n", types) + "\npublic static class Sample { public static void Make() { " + string.Join(" ", creates) + " } }";
        }

        const string TrialMessage = "The trial version of JustMock for Devices lets you create mocks only for at most 5 types per test assembly.";

        [Fact]
        public void Weave_MoreThanFiveMockedTypes_HostFailsWithTrialCapAndOnlyFirstFiveGetProxies()
        {
            var sample = new SampleAssembly(ManyMocks(6, 6));
            string errors;

            Assert.Equal(1, sample.Weave(out errors));
            Assert.Contains(TrialMessage, errors);
            Assert.False(System.IO.File.Exists(sample.WovenPath));

            // The same run in memory: the error is logged and the sixth type is left out.
            var logged = new List<string>();
            var resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(System.IO.Path.GetDirectoryName(sample.Path));
            var module = ModuleDefinition.ReadModule(sample.Path, new ReaderParameters { AssemblyResolver = resolver });
            new ModuleWeaver { ModuleDefinition = module, LogError = logged.Add }.Execute();

            Assert.Equal(new[] { TrialMessage }, logged);
            var proxied = Proxies(module).Select(t => t.BaseType.Name).Where(n => n.StartsWith("Mocked")).OrderBy(n => n);
            Assert.Equal(new[] { "Mocked0", "Mocked1", "Mocked2", "Mocked3", "Mocked4" }, proxied);
        }

        [Fact]
        public void Weave_FiveTypesMockedInSixPlaces_StaysUnderTheCap()
        {
            var sample = new SampleAssembly(ManyMocks(5, 6));
            string errors;

            Assert.Equal(0, sample.Weave(out errors));
            Assert.Equal(5, Proxies(sample.ReadWoven()).Count(t => t.BaseType.Name.StartsWith("Mocked")));
        }

        [Fact]
        public void Weave_NothingMocked_AddsNoProxyNorBootstrapper()
        {
            var sample = new SampleAssembly(Usings + "public class Plain { public virtual int Value() { return 1; } }\npublic static class Sample { public static int Make() { return new Plain().Value(); } }");
            string errors;

            Assert.Equal(0, sample.Weave(out errors));

            var woven = sample.ReadWoven();
            Assert.Empty(Proxies(woven));
            Assert.False(HasBootstrapper(woven));
            Assert.Equal(1, SampleAssembly.Call(sample.Load(), "Make"));
        }

        [Theory]
        [InlineData("public sealed class Target { }", "Mock.Create<Target>()", "Type Target is sealed and cannot be mocked.")]
        [InlineData("public class Target { private Target() { } }", "Mock.Create<Target>()", "Cannot proxy Target.")]
        [InlineData("public interface ITarget { } public class NotAnInterface { }", "Mock.Create<ITarget>(c => c.Implements<NotAnInterface>())", "Type NotAnInterface is not an interface, but is specified as an additional interface to ITarget.")]
        public void Weave_UnmockableUse_HostFailsWithError(string types, string create, string message)
        {
            var sample = new SampleAssembly(Usings + types + "\npublic static class Sample { public static void Make() { " + create + "; } }");
            string errors;

            Assert.Equal(1, sample.Weave(out errors));
            Assert.Contains(message, errors);
        }
    }
}
