/* Stand-in for the part of Windows' ole32.dll that Mono's COM interop calls when a program creates
   a class by its class ID (Type.GetTypeFromCLSID, Activator.CreateInstance: System.__ComObject calls
   CoCreateInstance in "ole32.dll"): it creates the classes of the MON2kDBE stand-in (MON2kDBE.dll,
   beside this library) in the calling program, as COM creates an in-process server registered on the
   machine, and hands back the interface asked for; another class ID is not registered. Built into
   libole32.so by MON2kDBE.csproj; register.sh maps Mono's ole32.dll to it. It runs inside the mono
   program, whose embedding functions it calls. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;
typedef struct IUnknown IUnknown;
typedef struct {
	int32_t (*QueryInterface)(IUnknown *self, const GUID *iid, void **result);
	uint32_t (*AddRef)(IUnknown *self);
	uint32_t (*Release)(IUnknown *self);
} IUnknownVtbl;
struct IUnknown { const IUnknownVtbl *lpVtbl; };

/* Mono's embedding API, found in the running mono program */
extern void *mono_domain_get(void);
extern void *mono_domain_assembly_open(void *domain, const char *name);
extern void *mono_assembly_get_image(void *assembly);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
extern void *mono_string_new(void *domain, const char *text);
extern void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);
extern void *mono_object_unbox(void *obj);

#define E_POINTER ((int32_t)0x80004003)
#define REGDB_E_CLASSNOTREG ((int32_t)0x80040154)

int32_t CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **result)
{
	Dl_info self;
	char path[4096], id[40];
	char *slash;
	void *domain, *assembly, *klass, *method, *args[1], *exc = NULL, *created;
	IUnknown *unknown;
	int32_t hr;

	if (result == NULL)
		return E_POINTER;
	*result = NULL;
	/* MON2kDBE.dll beside this library; its BFTableClass.CreateInstance(class ID) gives the object */
	if (!dladdr((void *)CoCreateInstance, &self) || strlen(self.dli_fname) >= sizeof(path) - 16)
		return REGDB_E_CLASSNOTREG;
	strcpy(path, self.dli_fname);
	slash = strrchr(path, '/');
	strcpy(slash != NULL ? slash + 1 : path, "MON2kDBE.dll");
	domain = mono_domain_get();
	if ((assembly = mono_domain_assembly_open(domain, path)) == NULL
		|| (klass = mono_class_from_name(mono_assembly_get_image(assembly), "MON2kDBE", "BFTableClass")) == NULL
		|| (method = mono_class_get_method_from_name(klass, "CreateInstance", 1)) == NULL)
		return REGDB_E_CLASSNOTREG;
	snprintf(id, sizeof(id), "%08X-%04X-%04X-%02X%02X-%02X%02X%02X%02X%02X%02X", clsid->Data1, clsid->Data2, clsid->Data3,
		clsid->Data4[0], clsid->Data4[1], clsid->Data4[2], clsid->Data4[3], clsid->Data4[4], clsid->Data4[5], clsid->Data4[6], clsid->Data4[7]);
	args[0] = mono_string_new(domain, id);
	created = mono_runtime_invoke(method, NULL, args, &exc);
	if (exc != NULL || created == NULL || (unknown = *(IUnknown **)mono_object_unbox(created)) == NULL)
		return REGDB_E_CLASSNOTREG;
	hr = unknown->lpVtbl->QueryInterface(unknown, iid, result);
	unknown->lpVtbl->Release(unknown);
	return hr;
}
