/*
 * Checks the module's startup and teardown state. After first use every init stage is Completed,
 * the usage count is 1, and the exit lists and domain handle are set. OnDomainUnload clears them
 * all and resets the count.
 */
using System;
using ModuleSupport;
using Xunit;

public unsafe class ModuleTests
{
    [Fact]
    public void FirstUseStartsTheModuleAndDomainUnloadReleasesIt()
    {
        Assert.Equal(1, Module1.moduleInitialized);
        Assert.Equal(Progress.State.Completed, Module1.vtablesState);
        Assert.Equal(Progress.State.Completed, Module1.nativeState);
        Assert.Equal(Progress.State.Completed, Module1.perProcessState);
        Assert.Equal(Progress.State.Completed, Module1.perAppDomainState);
        Assert.Equal(1, Module1.moduleUsageCount);
        Assert.True(Module1.onExitListBegin != null);
        Assert.True(Module1.__onexitbegin_app_domain != null);
        Assert.True(Module1.defaultDomainHandle != null);

        Module1.OnDomainUnload(null, EventArgs.Empty);
        Assert.True(Module1.onExitListBegin == null);
        Assert.True(Module1.__onexitbegin_app_domain == null);
        Assert.True(Module1.defaultDomainHandle == null);
        Assert.Equal(0, Module1.moduleUsageCount);
        Assert.False(Module1.processInitCompleted);

        // A second unload leaves the count at 0 rather than taking it below zero.
        Module1.OnDomainUnload(null, EventArgs.Empty);
        Assert.Equal(0, Module1.moduleUsageCount);
    }
}
