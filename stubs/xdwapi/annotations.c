/*
 * annotations.c: annotations and page forms of the DocuWorks stand-in (see xdwstub.h).
 * Not made yet: each entry point answers XDW_E_INVALID_OPERATION.
 */
#include "xdwstub.h"

NOT_YET(XDW_GetAnnotationInformation)
NOT_YET(XDW_GetAnnotationAttribute)
NOT_YET(XDW_GetAnnotationAttributeW)
NOT_YET(XDW_AddAnnotation)
NOT_YET(XDW_AddAnnotationOnParentAnnotation)
NOT_YET(XDW_AddAnnotationFromAnnFile)
NOT_YET(XDW_AddAnnotationFromAnnFileW)
NOT_YET(XDW_SetAnnotationPosition)
NOT_YET(XDW_SetAnnotationSize)
NOT_YET(XDW_SetAnnotationAttribute)
NOT_YET(XDW_SetAnnotationAttributeW)
NOT_YET(XDW_RemoveAnnotation)
NOT_YET(XDW_ShowOrHideAnnotations)
NOT_YET(XDW_StarchAnnotation)
NOT_YET(XDW_GroupAnnotations)
NOT_YET(XDW_UnGroupAnnotation)
NOT_YET(XDW_GetAnnotationCustomAttributeNumber)
NOT_YET(XDW_GetAnnotationCustomAttributeByName)
NOT_YET(XDW_GetAnnotationCustomAttributeByOrder)
NOT_YET(XDW_SetAnnotationCustomAttribute)
NOT_YET(XDW_GetPageFormAttribute)
NOT_YET(XDW_SetPageFormAttribute)
NOT_YET(XDW_UpdatePageForm)
NOT_YET(XDW_RemovePageForm)
