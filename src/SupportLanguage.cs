/*
 * Lists supported languages, with 0 reserved for invalid and the others numbered upward from 1.
 */
using UnityEngine;

public enum SupportLanguage
{
	kInvalid = 0,
	kEnglish,
	kKorean,
	kJapanese,
    kChineseCn,
    kChineseTw,
    kRussian,
    kFrench,
    kDutch,
    kSpanish,
    kPortuguese,
}
