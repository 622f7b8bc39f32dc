/* Stand-in for user32.dll's GetForegroundWindow, which Linux lacks; Mono maps user32.dll to this
 * library (the program's .exe.config). Windows answers the window the user works in; here it is the
 * calling program's own window, through Mono's embedding API: System.Windows.Forms' Form.ActiveForm,
 * else the form opened last (Application.OpenForms), else 0. Mono's MessageBox takes its owner
 * from this handle and needs it to be a window of the program.
 * Build: gcc -shared -fPIC -o libuser32-standin.so user32.c $(pkg-config --cflags --libs mono-2) */
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>

/* Value of property <name> of class ns.klass on obj (NULL for a static one); NULL when it threw. */
static MonoObject *get(MonoImage *image, const char *ns, const char *klass, const char *name, MonoObject *obj)
{
    MonoClass *c = mono_class_from_name(image, ns, klass);
    MonoProperty *p = c ? mono_class_get_property_from_name(c, name) : NULL;
    MonoObject *exc = NULL, *result;
    if (!p)
        return NULL;
    result = mono_runtime_invoke(mono_property_get_get_method(p), obj, NULL, &exc);
    return exc ? NULL : result;
}

void *GetForegroundWindow(void)
{
    MonoAssemblyName *name = mono_assembly_name_new("System.Windows.Forms");
    MonoAssembly *swf = name ? mono_assembly_loaded(name) : NULL;
    MonoImage *image, *corlib = mono_get_corlib();
    MonoObject *form, *forms, *list, *count, *handle;
    if (name)
        mono_assembly_name_free(name);
    if (!swf)
        return NULL;
    image = mono_assembly_get_image(swf);
    form = get(image, "System.Windows.Forms", "Form", "ActiveForm", NULL);
    if (!form) {
        /* Application.OpenForms keeps its forms in ReadOnlyCollectionBase.InnerList, an ArrayList. */
        forms = get(image, "System.Windows.Forms", "Application", "OpenForms", NULL);
        list = forms ? get(corlib, "System.Collections", "ReadOnlyCollectionBase", "InnerList", forms) : NULL;
        count = list ? get(corlib, "System.Collections", "ArrayList", "Count", list) : NULL;
        if (count && *(int *)mono_object_unbox(count) > 0) {
            int last = *(int *)mono_object_unbox(count) - 1;
            void *args[] = { &last };
            MonoObject *exc = NULL;
            MonoMethod *item = mono_class_get_method_from_name(mono_object_get_class(list), "get_Item", 1);
            form = item ? mono_runtime_invoke(item, list, args, &exc) : NULL;
            if (exc)
                form = NULL;
        }
    }
    handle = form ? get(image, "System.Windows.Forms", "Control", "Handle", form) : NULL;
    return handle ? *(void **)mono_object_unbox(handle) : NULL;
}
