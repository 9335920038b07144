<%@ Application Language="C#" Inherits="Presentation.Global" %>
