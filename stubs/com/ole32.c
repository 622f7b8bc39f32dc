/* Stand-in for Windows ole32.dll / oleaut32.dll (CreateBindCtx, RegisterActiveObject,
 * RevokeActiveObject). Mono's <dllmap> sends the P/Invokes here; each export calls the
 * managed Running Object Table in ComStandIn.dll (beside this library) through Mono's
 * embedding API and hands back what it returns (COM interface pointers made by
 * Marshal.GetComInterfaceForObject, which Mono turns back into the managed objects). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>

#define E_FAIL ((int)0x80004005)

/* Calls static ComStandIn.Ole.<name>(args); NULL when it threw or could not be found. */
static MonoObject *call(const char *name, void **args)
{
    Dl_info info;
    char path[4096];
    MonoAssembly *assembly;
    MonoClass *klass;
    MonoMethod *method;
    MonoObject *exc = NULL, *result;
    char *slash;

    if (!dladdr((void *)call, &info) || strlen(info.dli_fname) > sizeof path - 32)
        return NULL;
    strcpy(path, info.dli_fname);
    slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "ComStandIn.dll");
    assembly = mono_domain_assembly_open(mono_domain_get(), path);
    if (!assembly)
        return NULL;
    klass = mono_class_from_name(mono_assembly_get_image(assembly), "ComStandIn", "Ole");
    method = klass ? mono_class_get_method_from_name(klass, name, -1) : NULL;
    if (!method)
        return NULL;
    result = mono_runtime_invoke(method, NULL, args, &exc);
    return exc ? NULL : result;
}

int CreateBindCtx(unsigned int reserved, void **ppbc)
{
    MonoObject *result = call("CreateBindCtx", NULL);
    *ppbc = result ? *(void **)mono_object_unbox(result) : NULL;
    return result ? 0 : E_FAIL;
}

int RegisterActiveObject(void *punk, const void *rclsid, unsigned int flags, unsigned int *pdwRegister)
{
    void *args[] = { &punk, &rclsid, &flags };
    MonoObject *result = call("RegisterActiveObject", args);
    if (!result)
        return E_FAIL;
    *pdwRegister = *(unsigned int *)mono_object_unbox(result);
    return 0;
}

int RevokeActiveObject(unsigned int dwRegister, void *pvReserved)
{
    void *args[] = { &dwRegister };
    MonoObject *result = call("RevokeActiveObject", args);
    return result ? *(int *)mono_object_unbox(result) : E_FAIL;
}
