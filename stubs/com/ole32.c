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

/* Mono's public headers do not declare these (mono-threads-api.h); libmono exports them. */
void *mono_threads_enter_gc_unsafe_region(void **stackdata);
void mono_threads_exit_gc_unsafe_region(void *cookie, void **stackdata);

/* Calls static ComStandIn.Ole.<name>(args) and copies its unboxed result (size bytes) to out;
 * 0 when it threw or could not be found. A P/Invoke runs GC-safe under Mono's hybrid suspend,
 * so the embedding calls run in a GC-unsafe region, as Mono requires of native code that
 * touches managed objects. */
static int call(const char *name, void **args, void *out, size_t size)
{
    Dl_info info;
    char path[4096];
    MonoAssembly *assembly;
    MonoClass *klass;
    MonoMethod *method = NULL;
    MonoObject *exc = NULL, *result = NULL;
    char *slash;
    void *stackdata;
    void *cookie;
    int ok = 0;

    if (!dladdr((void *)call, &info) || strlen(info.dli_fname) > sizeof path - 32)
        return 0;
    strcpy(path, info.dli_fname);
    slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "ComStandIn.dll");
    cookie = mono_threads_enter_gc_unsafe_region(&stackdata);
    assembly = mono_domain_assembly_open(mono_domain_get(), path);
    klass = assembly ? mono_class_from_name(mono_assembly_get_image(assembly), "ComStandIn", "Ole") : NULL;
    method = klass ? mono_class_get_method_from_name(klass, name, -1) : NULL;
    if (method)
        result = mono_runtime_invoke(method, NULL, args, &exc);
    if (result && !exc) {
        memcpy(out, mono_object_unbox(result), size);
        ok = 1;
    }
    mono_threads_exit_gc_unsafe_region(cookie, &stackdata);
    return ok;
}

int CreateBindCtx(unsigned int reserved, void **ppbc)
{
    *ppbc = NULL;
    return call("CreateBindCtx", NULL, ppbc, sizeof *ppbc) ? 0 : E_FAIL;
}

int RegisterActiveObject(void *punk, const void *rclsid, unsigned int flags, unsigned int *pdwRegister)
{
    void *args[] = { &punk, &rclsid, &flags };
    return call("RegisterActiveObject", args, pdwRegister, sizeof *pdwRegister) ? 0 : E_FAIL;
}

int RevokeActiveObject(unsigned int dwRegister, void *pvReserved)
{
    void *args[] = { &dwRegister };
    int hr;
    return call("RevokeActiveObject", args, &hr, sizeof hr) ? hr : E_FAIL;
}
