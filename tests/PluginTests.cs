/*
 * Checks plugin start-up and the glue around Module1. Init sets the module's state and registers
 * one unload handler, the assembly resolver finds files in a per-user folder, and a wrapper
 * holding a managed handle answers with its SPManager's modes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using ValreVel;
using Xunit;

namespace Tests
{
    public unsafe class PluginTests
    {
        [Fact]
        public void InitStartsTheModuleAndItsExitStepsRunOnce()
        {
            PluginEntry.Init();
            Assert.True(Module1.isInitialized);
            Assert.Equal(1, Module1.unloadRegistered);

            int starts = Module1.cnv;
            // The second unload call must change nothing: cnv drops by exactly one.
            Module1.OnDomainUnload(null, EventArgs.Empty);
            Module1.OnDomainUnload(null, EventArgs.Empty);
            Assert.Equal(starts - 1, Module1.cnv);
        }

        [Fact]
        public void ResolverLoadsAssembliesFromThePerUserFolder()
        {
            // Records whether the vendor folder existed, so cleanup removes it only if the test
            // created it.
            string vendor = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GARNOVIO");
            string folder = Path.Combine(vendor, "SIGCAPT", "SigPlusNET");
            bool vendorExisted = Directory.Exists(vendor);
            Directory.CreateDirectory(folder);
            // Emits and saves a one-type assembly into the per-user folder, outside the normal
            // probing path.
            var probe = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ResolverProbe"), AssemblyBuilderAccess.Save, folder);
            probe.DefineDynamicModule("ResolverProbe", "ResolverProbe.dll").DefineType("Probe", TypeAttributes.Public).CreateType();
            probe.Save("ResolverProbe.dll");
            try
            {
                PluginEntry.Init();
                // This load can only succeed through the resolver that Init is expected to
                // register.
                Assert.Equal("ResolverProbe", Assembly.Load("ResolverProbe, Version=0.0.0.0").GetName().Name);
                Assert.NotNull(Module1.ResolveAssembly(null, new ResolveEventArgs("ResolverProbe")));
                Assert.Null(Module1.ResolveAssembly(null, new ResolveEventArgs("NotInstalled, Version=1.0.0.0")));
            }
            finally
            {
                File.Delete(Path.Combine(folder, "ResolverProbe.dll"));
                if (!vendorExisted)
                {
                    Directory.Delete(vendor, true);
                }
            }
        }

        [Fact]
        public void WrapperAnswersWithTheModesOfItsManagersLastCall()
        {
            var manager = new SPManager();
            // Even with an empty signature string, this call is the manager's last one, with modes
            // 1 and 2.
            manager.RenderSigFromString("", "D", "", 1, 2, 1);
            SigPlusWrapper wrapper;
            // The wrapper's stack address is treated as a ManagedHandle*, so allocate, set and
            // free all act on the same memory; the finally block frees it even when an assertion
            // fails.
            Module1.AllocateManagerHandle((ManagedHandle*)&wrapper);
            try
            {
                Module1.SetManager((ManagedHandle*)&wrapper, manager);
                Assert.Equal((1, 2), (Module1.GetCompressionMode(&wrapper), Module1.GetEncryptionMode(&wrapper)));
                Assert.True(Module1.IsAvailable(&wrapper));
            }
            finally
            {
                Module1.FreeManagerHandle((ManagedHandle*)&wrapper);
            }
        }
    }
}
